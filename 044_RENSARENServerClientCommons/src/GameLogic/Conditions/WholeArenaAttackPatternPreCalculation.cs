/*
 * Pre-calculation bound to WholeArenaAttackPattern and registered under its combat formula id. It
 * reports no line-of-sight requirement and serializes two tile filter flags.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class WholeArenaAttackPatternPreCalculation : AnAttackPatternPreCalculation<WholeArenaAttackPattern>
    {
        public WholeArenaAttackPatternPreCalculation()
            : base(GameLogicIDs.CombatFormulaIdentifiers.WholeArenaAttackPattern)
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
            // Serializes FilterNonWalkableTiles and FilterLockedTiles by name. A fresh dictionary
            // is returned on every read.
            get { return new Dictionary<string, SerializableMember>() { { "FilterNonWalkableTiles", new SerializableMember(this, "FilterNonWalkableTiles") }, { "FilterLockedTiles", new SerializableMember(this, "FilterLockedTiles") } }; }
        }
    }
}
