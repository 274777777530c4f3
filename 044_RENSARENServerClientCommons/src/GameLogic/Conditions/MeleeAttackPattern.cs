/*
 * Yields the 3×3 block of cells around the attacker, row by row from Y-1 to Y+1 and left to right
 * within each row. The attacker's own cell is part of the block, so the enumeration always
 * produces nine positions.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class MeleeAttackPattern : ASimpleAttackPattern
    {
        protected override IEnumerable<IntVector2D> GetAttackPatternPositions(IntVector2D attackerPosition)
        {
            yield return new IntVector2D(attackerPosition.X - 1, attackerPosition.Y - 1);
            yield return new IntVector2D(attackerPosition.X, attackerPosition.Y - 1);
            yield return new IntVector2D(attackerPosition.X + 1, attackerPosition.Y - 1);

            yield return new IntVector2D(attackerPosition.X - 1, attackerPosition.Y);
            // The centre cell is the attacker itself, so it is included in the pattern.
            yield return attackerPosition;
            yield return new IntVector2D(attackerPosition.X + 1, attackerPosition.Y);

            yield return new IntVector2D(attackerPosition.X - 1, attackerPosition.Y + 1);
            yield return new IntVector2D(attackerPosition.X, attackerPosition.Y + 1);
            yield return new IntVector2D(attackerPosition.X + 1, attackerPosition.Y + 1);
        }
    }
}
