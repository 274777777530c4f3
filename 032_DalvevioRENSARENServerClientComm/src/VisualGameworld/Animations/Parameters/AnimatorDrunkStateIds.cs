/*
 * Holds integer ids for the sober and drunk animator states.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters
{
	public static class AnimatorDrunkStateIds
	{
		public const int Sober = 0;
		public const int Drunk = 1;
	}
}
