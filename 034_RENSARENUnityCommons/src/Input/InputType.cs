/*
 * Input device categories; All comes first and so is the default value.
 */
namespace RENSAREN.UnityCommons.Input
{
    public enum InputType
    {
        All,
        Joystick,
        Mouse,
        Keyboard,
    }
}
