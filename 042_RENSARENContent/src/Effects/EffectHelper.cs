/*
 * An extension method that casts any object to VisualActivityParameters; an object of another type
 * throws on the cast.
 */
namespace RENSAREN.Content.Effects
{
    using RENSAREN.UnityCommons.Effects;

    public static class EffectHelper
    {
        public static VisualActivityParameters ToParameters(this object self)
        {
            return (VisualActivityParameters)self;
        }
    }
}
