/*
 * Shortens a cell's lifetime by one tick for each unit of distance beyond the first, keeping the
 * result between 1 and Duration.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public class DistanceBasedAreaOfEffectTileDurationBehaviour : IAreaOfEffectTileDurationBehaviour
    {
        public int Duration { get; set; }

        public int GetDuration(IntVector2D center, IntVector2D position)
        {
            // With Duration 5, distance 0 or 1 gives 5 and distance 3 gives 3. Distance 10 gives
            // -4, which is clamped up to 1. Any fraction of the distance is dropped.
            int offset = DistanceBasedOffset((int)center.DistanceTo(position));
            return MathExtensions.Clamp(Duration + offset, 1, Duration);
        }

        private int DistanceBasedOffset(int distance)
        {
            int offset = 0;

            if (distance > 1)
            {
                offset = 1 - distance;
            }

            return offset;
        }
    }
}
