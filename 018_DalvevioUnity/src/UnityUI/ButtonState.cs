/*
 * Enumerates the button states Normal, Highlighted, Pressed and Disabled, plus Unknown.
 */
namespace Dalvevio.Unity.UnityUI
{
    public enum ButtonState
    {
        Normal,
        Highlighted,
        Pressed,
        Disabled,
        Unknown
    }
}
