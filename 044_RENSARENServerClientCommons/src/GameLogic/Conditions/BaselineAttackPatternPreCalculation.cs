/*
 * Configures the generic attack-pattern precalculation with a BaselineAttackPattern, ignoring line
 * of sight, and forwards the EnemyBaseline setting to the pattern instance that the base class
 * owns.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    
    public class BaselineAttackPatternPreCalculation : AnAttackPatternPreCalculation<BaselineAttackPattern> {
        
        public BaselineAttackPatternPreCalculation() : 
                base(GameLogicIDs.CombatFormulaIdentifiers.BaselineAttackPattern) {
        }
        protected override bool RequiresLineOfSight {
            get {
                return false;
            }
        }
        /// <summary>
        /// The value is stored on the pattern, not on this object, so what deserialization sets is
        /// exactly what GetAttackPatternArea reads.
        /// </summary>
        public bool EnemyBaseline {
            get {
                return AttackPattern.EnemyBaseline;
            }
            set {
                AttackPattern.EnemyBaseline = value;
            }
        }
        
        /// <summary>
        /// Lists the three settings the serializer persists, including the two filter flags
        /// declared on the base precalculation; each key must match its property name.
        /// </summary>
        protected override IEnumerable<System.Collections.Generic.KeyValuePair<string, JsonFx.Json.SerializableMember>> AdditionalMembers {
            get {
                Dictionary<string, SerializableMember> members = new Dictionary<string, SerializableMember>();
                members.Add("EnemyBaseline", new SerializableMember(this, "EnemyBaseline"));
                members.Add("FilterNonWalkableTiles", new SerializableMember(this, "FilterNonWalkableTiles"));
                members.Add("FilterLockedTiles", new SerializableMember(this, "FilterLockedTiles"));
                return members;
            }
        }
    }
}
