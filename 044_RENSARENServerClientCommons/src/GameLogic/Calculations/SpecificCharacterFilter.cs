/*
 * Target filter that accepts a target when its agent template id appears in a configured array of
 * ulong ids.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    ///<summary>
    /// Target filter accepting agents only which are instances of one of the characters of AcceptedCharacters 
    ///</summary>
    public class SpecificCharacterFilter : ITargetFilter {
        
        private ulong[] acceptedCharacters;
        
        public ulong[] AcceptedCharacters {
            get {
                return this.acceptedCharacters;
            }
            set {
                this.acceptedCharacters = value;
            }
        }
        
        /// <summary>
        /// Only the target's AgentTemplateId counts, cast to ulong so it can match the array's
        /// element type; the source and the entity system are ignored, and a match must be exact.
        /// </summary>
        public bool IsAffected(IEntitySystem entitySystem, Agent source, Agent target) {
            return this.AcceptedCharacters.ContainsAotCompatible((ulong)target.AgentTemplateId);
        }
    }
}
