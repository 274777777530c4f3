/*
 * Passes when the activity's target agent has a FactionComponent whose Id equals the configured
 * ExpectedFaction; it is the condition-side counterpart of the faction target filter.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    public class TargetBelongsToFactionCondition : ACondition {
        
        private ulong expectedFaction;
        
        public ulong ExpectedFaction {
            get {
                return this.expectedFaction;
            }
            set {
                this.expectedFaction = value;
            }
        }
        
        public TargetBelongsToFactionCondition() : 
                base(917504UL) {
        }
        
        public override bool IsFulfilledBy(ActivityParameters context) {
            IEntitySystem entitySystem = context.GameworldInstance.EntitySystem;
            // The target id is cast to int to index the entity system; the faction is read from
            // the target alone, and the source agent plays no part.
            Agent target = entitySystem[((int)(context.Target.Id))];
            FactionComponent factionComponent = entitySystem.GetComponent<FactionComponent>(target);
            return (factionComponent.Id == this.ExpectedFaction);
        }
        
        /// <summary>
        /// Yields ExpectedFaction as the single extra serialized member, so the configured faction
        /// is saved and restored along with the base identifier.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers {
            get {
                
                                yield return new KeyValuePair<string, SerializableMember>("ExpectedFaction", new SerializableMember(this, "ExpectedFaction"));

            }
        }
    }
}
