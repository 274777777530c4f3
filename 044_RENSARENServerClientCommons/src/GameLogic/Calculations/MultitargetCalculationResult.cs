using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    
    /// <summary>
    /// Simple result class for a calculation, which's purpose is to keep track of all affected entities
    /// </summary>
    public class MultitargetCalculationResult  {
        
        private IEnumerable<int> affectedAgentIds;
        
        public IEnumerable<int> AffectedAgentIds {
            get {
                return this.affectedAgentIds;
            }
            private set {
                this.affectedAgentIds = value;
            }
        }
        
        /// <summary>
        /// The sequence is stored as given, so a lazy enumerable is re-evaluated on each read.
        /// </summary>
        public MultitargetCalculationResult(IEnumerable<int> affectedAgents) {
            this.AffectedAgentIds = affectedAgents;
        }
    }
}
