/*
 * Produces the cross-shaped set of grid cells an attacker reaches along its own row and column, up
 * to Range cells in each of the four directions, optionally including the attacker's own cell. The
 * positions reach the base simple attack pattern through the overridden GetAttackPatternPositions.
 * GetMemberMap exposes Range and ExcludeAttacker to JsonFx so both can be set from serialized
 * data.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{

    public class OrthogonalAttackPattern : ASimpleAttackPattern, JsonFx.Json.IJsonSerializableObject
    {
        private int _range;

        public int Range
        {
            get { return _range; }
            set { _range = value; }
        }

        private bool _excludeAttacker;

        public bool ExcludeAttacker
        {
            get { return _excludeAttacker; }
            set { _excludeAttacker = value; }
        }

        /// <summary>
        /// Yields the centre first (unless excluded), then the lower-X, higher-X, lower-Y and
        /// higher-Y arms. Each arm skips the centre, so it appears at most once. Example: attacker
        /// at (5,5), Range 2, not excluded gives (5,5), (3,5), (4,5), (6,5), (7,5), (5,3), (5,4),
        /// (5,6), (5,7). With Range 0 or below, all four loops are empty and only the centre can be
        /// yielded. Coordinates are not clipped to the map here.
        /// </summary>
        protected override IEnumerable<IntVector2D> GetAttackPatternPositions(IntVector2D attackerPosition)
        {
            if (!ExcludeAttacker)
                yield return attackerPosition;
            for (int x = attackerPosition.X - Range; x < attackerPosition.X; x++)
                yield return new IntVector2D(x, attackerPosition.Y);
            for (int x = attackerPosition.X + 1; x <= attackerPosition.X + Range; x++)
                yield return new IntVector2D(x, attackerPosition.Y);
            for (int y = attackerPosition.Y - Range; y < attackerPosition.Y; y++)
                yield return new IntVector2D(attackerPosition.X, y);
            for (int y = attackerPosition.Y + 1; y <= attackerPosition.Y + Range; y++)
                yield return new IntVector2D(attackerPosition.X, y);
        }


        public System.Collections.Generic.IDictionary<string, JsonFx.Json.SerializableMember> GetMemberMap()
        {
            // A new dictionary is built on each call, and its keys match the property names.
            return new System.Collections.Generic.Dictionary<string, JsonFx.Json.SerializableMember>(){{"Range", new JsonFx.Json.SerializableMember(this, "Range")}, {"ExcludeAttacker", new JsonFx.Json.SerializableMember(this, "ExcludeAttacker")}};
        }
    }
}
