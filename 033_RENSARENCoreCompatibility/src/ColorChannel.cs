/*
 * Names the four channels of a color: red, green, blue and alpha.
 */
namespace RENSAREN.Core.Compatibility
{
    public enum ColorChannel
    {
        Red,
        Green,
        Blue,
        Alpha
    }
}
