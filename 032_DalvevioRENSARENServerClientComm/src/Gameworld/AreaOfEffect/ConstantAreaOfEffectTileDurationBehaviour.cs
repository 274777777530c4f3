/*
 * Gives every cell of an area the same lifetime, the Duration property, whatever the center or
 * cell position.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public class ConstantAreaOfEffectTileDurationBehaviour : IAreaOfEffectTileDurationBehaviour
    {
        public int Duration { get; set; }

        public int GetDuration(IntVector2D center, IntVector2D position)
        {
            return Duration;
        }
    }
}
