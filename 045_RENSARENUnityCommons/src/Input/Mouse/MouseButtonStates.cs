/*
 * Maps a mouse button's state to integers: zero when up, one when down.
 */
namespace RENSAREN.UnityCommons.Input.Mouse
{
	public enum MouseButtonStates
	{
		Up = 0,
		Down = 1
	}
}
