/*
 * Pre-calculation bound to WholeMapAttackPattern and registered under its combat formula id. Like
 * the arena variant, it reports no line-of-sight requirement and serializes the two tile filter
 * flags.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class WholeMapAttackPatternPreCalculation : AnAttackPatternPreCalculation<WholeMapAttackPattern>
    {
        public WholeMapAttackPatternPreCalculation()
            : base(GameLogicIDs.CombatFormulaIdentifiers.WholeMapAttackPattern)
        {
        }

        /// <summary>
        /// Fixed at false for this pattern and not configurable from data.
        /// </summary>
        protected override bool RequiresLineOfSight
        {
            get { return false; }
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            // Serializes the two flags by name. A new dictionary is returned on every read.
            get { return new Dictionary<string, SerializableMember>() { { "FilterNonWalkableTiles", new SerializableMember(this, "FilterNonWalkableTiles") }, { "FilterLockedTiles", new SerializableMember(this, "FilterLockedTiles") } }; }
        }
    }
}
