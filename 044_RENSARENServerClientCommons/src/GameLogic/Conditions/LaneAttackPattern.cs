/*
 * Computes the rectangle of grid cells an attacker can hit, running from the attacker toward the
 * nearest cell of its enemy core. The corner helpers choose the lane's direction from the larger
 * axis offset, then cap its length by Range and by the core. The iterator walks the rectangle row
 * by row into a CellPositionSet. Range and Width are also exposed for JSON serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class LaneAttackPattern : IAttackPattern, IJsonSerializableObject
    {
        /// <summary>
        /// Width is split as Width / 2 cells on each side of the lane's centre line, so an even
        /// width comes out one wider: Width 4 gives 5 cells.
        /// </summary>
        public int Range { get; set; }
        public int Width { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
            {
                { "Range", new SerializableMember(this, "Range") },
                { "Width", new SerializableMember(this, "Width") }
            };
        }

        public ICellPositionSet GetAttackPatternArea(Agent attacker, IEntitySystem entitySystem, IMapRepresentation mapRepresentation)
        {
            IntVector2D attackerPosition = entitySystem.GetComponent<IPositionComponent>(attacker).GridPosition;

            Agent enemyCore = attacker.GetEnemyCore(entitySystem);
            IntVector2D enemyCorePosition = enemyCore.GetNearestPositionTo(attackerPosition, entitySystem);

            return new CellPositionSet(GetAttackAreaPositions(attackerPosition, enemyCorePosition));
        }

        private IEnumerable<IntVector2D> GetAttackAreaPositions(IntVector2D attackerPosition, IntVector2D enemyCorePosition)
        {
            IntVector2D upperLeftPosition = GetUpperLeftPosition(attackerPosition, enemyCorePosition);
            IntVector2D lowerRightPosition = GetLowerRightPosition(attackerPosition, enemyCorePosition);

            // Y counts downward, so rows are produced only when the upper corner has the larger Y.
            // With Range 0, for example, nothing is yielded.
            for (int y = upperLeftPosition.Y; y >= lowerRightPosition.Y; y--)
            {
                for (int x = upperLeftPosition.X; x <= lowerRightPosition.X; x++)
                {
                    yield return new IntVector2D(x, y);
                }
            }
        }

        private IntVector2D GetUpperLeftPosition(IntVector2D attackerPosition, IntVector2D enemyCorePosition)
        {
            // Example: attacker (5,5), core (5,20), Range 3, Width 3 gives columns 4..6 and rows 8
            // down to 6, leaving out the attacker's own row.
            if (IsLaneAlongXAxis(attackerPosition, enemyCorePosition))
            {
                return new IntVector2D(attackerPosition.X - this.Width / 2,
                    enemyCorePosition.Y > attackerPosition.Y ? Math.Min(enemyCorePosition.Y, attackerPosition.Y + this.Range) : attackerPosition.Y - 1);
            }
            
            // This branch also handles ties. If attacker and core share a cell, X would have to
            // run from X+1 down to X-1, so the area is empty.
            return new IntVector2D(enemyCorePosition.X < attackerPosition.X ? Math.Max(enemyCorePosition.X, attackerPosition.X - this.Range) : attackerPosition.X + 1,
                attackerPosition.Y + this.Width / 2);
        }

        private IntVector2D GetLowerRightPosition(IntVector2D attackerPosition, IntVector2D enemyCorePosition)
        {
            if (IsLaneAlongXAxis(attackerPosition, enemyCorePosition))
            {
                return new IntVector2D(attackerPosition.X + this.Width / 2,
                    enemyCorePosition.Y < attackerPosition.Y ? Math.Max(enemyCorePosition.Y, attackerPosition.Y - this.Range) : attackerPosition.Y + 1);
            }
            
            return new IntVector2D(enemyCorePosition.X > attackerPosition.X ? Math.Min(enemyCorePosition.X, attackerPosition.X + this.Range) : attackerPosition.X - 1,
                attackerPosition.Y - this.Width / 2);
        }

        /// <summary>
        /// True only when the vertical offset is strictly larger than the horizontal one, and that
        /// selects the branch that extends the lane along Y.
        /// </summary>
        private static bool IsLaneAlongXAxis(IntVector2D attackerPosition, IntVector2D enemyCorePosition)
        {
            int deltaX = Math.Abs(enemyCorePosition.X - attackerPosition.X);
            int deltaY = Math.Abs(enemyCorePosition.Y - attackerPosition.Y);

            return deltaX < deltaY;
        }
    }
}
