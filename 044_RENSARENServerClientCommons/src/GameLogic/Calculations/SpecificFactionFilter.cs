/*
 * Target filter that accepts a target when its FactionComponent Id equals the configured
 * ExpectedFaction.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    ///<summary>
    /// Target filter accepting agents only which belong to ExpectedFaction 
    ///</summary>
    public class SpecificFactionFilter : ITargetFilter {
        
        private ulong expectedFaction;
        
        public ulong ExpectedFaction {
            get {
                return this.expectedFaction;
            }
            set {
                this.expectedFaction = value;
            }
        }
        
        public bool IsAffected(IEntitySystem entitySystem, Agent source, Agent target) {
            // The faction is read from the target only, and the source is ignored, so allies and
            // enemies of the source pass alike when their faction matches.
            FactionComponent targetFactionComponent = entitySystem.GetComponent<FactionComponent>(target);
            return (targetFactionComponent.Id == this.ExpectedFaction);
        }
    }
}
