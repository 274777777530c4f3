/*
 * Rates flanking between two tiles from cover or concealment geometry. Each method sums the unit
 * vectors of the returned directions and normalizes the sum into one cover direction. It then
 * takes the dot product of that direction with the normalized offset between the two positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class CoverHelpers
    {
        public static float GetFlankedValue(
            IntVector2D flankedPosition,
            IGameworldInstance gameworld,
            IntVector2D flankerPosition)
        {
            List<Gameworld.Levelrepresentation.DirectionType> directions =
                gameworld.CoverSystem.DetermineCoverDirections(flankerPosition, flankedPosition);
            // Stays 0 when there are no cover directions; otherwise the result lies in [-1, 1].
            // With cover direction (0,1), an offset to the flanker of (0,5) gives 1, and an offset
            // of (3,0) gives 0.
            float flanked = 0;
            if (directions.Count > 0)
            {
                IntVector2D totalDirection = new IntVector2D();
                foreach (var direction in directions)
                {
                    totalDirection += direction.ToVector();
                }

                Vector2D coverDirection = totalDirection.Normalize();
                flanked = Vector2D.DotProduct((flankerPosition - flankedPosition).Normalize(), coverDirection);
            }
            return flanked;
        }

        public static float GetConcealmentFlankedValue(
            IntVector2D flankedPosition,
            IGameworldInstance gameworld,
            IntVector2D flankerPosition)
        {
            // Unlike the cover system call, the arguments here go flanked position first, then
            // flanker.
            List<Gameworld.Levelrepresentation.DirectionType> directions =
                gameworld.ConcealmentSystem.GetConcealmentLinksTowards(flankedPosition, flankerPosition);
            float flanked = 0;
            if (directions.Any())
            {
                IntVector2D totalDirection = new IntVector2D();
                foreach (var direction in directions)
                {
                    totalDirection += direction.ToVector();
                }

                Vector2D coverDirection = totalDirection.Normalize();
                flanked = Vector2D.DotProduct((flankerPosition - flankedPosition).Normalize(), coverDirection);
            }

            return flanked;
        }

        public static float GetFlankingValue(
            IntVector2D flankerPosition,
            IGameworldInstance gameworld,
            IntVector2D flankedPosition)
        {
            List<Gameworld.Levelrepresentation.DirectionType> directions =
                gameworld.CoverSystem.DetermineCoverDirections(flankerPosition, flankedPosition);

            // Defaults to 1 without cover; the +1 below shifts the dot product into [0, 2]. With
            // cover (0,1), a flanker-to-flanked offset of (0,-4) gives 0, a perpendicular offset
            // gives 1, and (0,4) gives 2.
            float flanking = 1;

            if (directions.Count > 0)
            {
                IntVector2D totalDirection = new IntVector2D();
                foreach (var direction in directions)
                {
                    totalDirection += direction.ToVector();
                }

                Vector2D coverDirection = totalDirection.Normalize();
                flanking = Vector2D.DotProduct((flankedPosition - flankerPosition).Normalize(), coverDirection) + 1;
            }

            return flanking;
        }

        public static float GradeFlankingValue(float value)
        {
            // Doubles the value and caps it at 1: 0.3 becomes 0.6, and 0.5 or more becomes 1.
            // There is no lower bound, so a negative value stays negative and is doubled.
            return System.Math.Min(1, value*2.0f);
        }
    }
}
