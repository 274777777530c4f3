/*
 * Works out how much aether a leech effect drains from the targeted core and publishes that figure
 * to later steps through the activity workspace. LeechAmount is the configured ceiling, set
 * directly or restored by the serializer through AdditionalMembers. ApplyTo reads the target's
 * live aether through the entity-system bridge component and stores the smaller of the two values.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using JsonFx.Json;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Parameters;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
     
    public class LeechShipAetherFormula :ACalculation {
        
        private int leechAmount;
        
        public LeechShipAetherFormula() : 
                base(GameLogicIDs.CombatFormulaIdentifiers.LeechShipAetherFormula) {
        }
        
        public int LeechAmount {
            get {
                return this.leechAmount;
            }
            set {
                this.leechAmount = value;
            }
        }
        
        /// <summary>
        /// Writes the drained amount into the workspace parameters under ParameterLeechedShipAether, capped by the
        /// target's current aether. For example, with LeechAmount 30 and 12 aether left, 12 is
        /// written; with 50 aether left, 30 is written.
        /// </summary>
        public override void ApplyTo(ActivityParameters activityContext) {
            IEntitySystem entitySystem = activityContext.GameworldInstance.EntitySystem;
            // The target core's Id is cast to int for the component lookup, and the bridge
            // component's CurrentAether holds the live value.
            EntitySystemToGamelogicBridgeComponent targetCoreBridge = entitySystem.GetComponent<EntitySystemToGamelogicBridgeComponent>(((int)(activityContext.TargetCore.Id)));
            int currentAether = targetCoreBridge.CurrentAether.CurrentAether;
            activityContext.Workspace.Parameters().AddOrReplace(GameLogicIDs.Gameplay.ParameterLeechedShipAether, Math.Min(currentAether, this.LeechAmount));
        }
        
        /// <summary>
        /// Registers LeechAmount under the key "LeechAmount" so the serializer writes and restores
        /// it with the base members; renaming the property means changing both strings.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers {
            get {
                Dictionary<string, SerializableMember> members = new Dictionary<string, SerializableMember>();
                members.Add("LeechAmount", new SerializableMember(this, "LeechAmount"));
                return members;
            }
        }
    }
}
