/*
 * Generates the grid cells of a diamond of radius Range centred on the attacker for the inherited
 * attack-pattern logic, and exposes Range for JSON serialization. The shape is built row by row,
 * top half first and then bottom half, with each row's half-width equal to its distance from the
 * nearest tip.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// <see cref="DiamondAttackPattern"/> extends the <see cref="ASimpleAttackPattern"/> and 
    /// adds support for JSON serialization.
    /// 
    /// Diamond shaped attack pattern.
    /// 
    ///   1
    /// 1 x 1
    ///   1
    /// 
    /// e.g. Range = 2
    /// <see cref="ASimpleAttackPattern.GetAttackPatternPositions"/> returns:
    /// 
    ///     1
    ///   1 1 1
    /// 1 1 x 1 1
    ///   1 1 1
    ///     1
    /// Pattern: Template Pattern
    /// </summary>
    public class DiamondAttackPattern : ASimpleAttackPattern, IJsonSerializableObject
    {
        /// <summary>
        /// Diamond range.
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// For Range 2 and attacker (5,5) the rows are y=3 x5, y=4 x4..6, y=5 x3..7, y=6 x4..6, y=7
        /// x5, giving 13 cells including the attacker; Range 0 yields only the attacker and a
        /// negative Range yields nothing.
        /// </summary>
        protected override IEnumerable<IntVector2D> GetAttackPatternPositions(IntVector2D attackerPosition)
        {
            // left top to right top
            for (var currY = attackerPosition.Y - Range; currY <= attackerPosition.Y; currY++)
            {
                // Half-width grows by one per row from 0 at the top tip to Range on the attacker's
                // own row.
                var nextOffset = currY - (attackerPosition.Y - Range);
                var currX = attackerPosition.X - nextOffset;
                for (; currX <= (attackerPosition.X + nextOffset); currX++)
                    yield return new IntVector2D(currX, currY);
            }
            // Starts one row below the attacker so the middle row is not produced twice.
            for (var currY = attackerPosition.Y + 1; currY <= (attackerPosition.Y + Range); currY++)
            {
                // Half-width shrinks from Range-1 just below the attacker down to 0 at the bottom
                // tip.
                var nextOffset = attackerPosition.Y + Range - currY;
                var currX = attackerPosition.X - nextOffset;
                for (; currX <= (attackerPosition.X + nextOffset); currX++)
                    yield return new IntVector2D(currX, currY);
            }
        }

        /// <summary>
        /// Builds a new map on each call, tying the JSON key "Range" to this object's Range
        /// property.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                   {
                           {"Range", new SerializableMember(this, "Range")}
                   };
        }
    }
}
