/*
 * Specializes the forced-movement calculation for self-pulls, reusing the base class's ids and
 * Force and choosing the self-pull strategy from the factory.
 */
using RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

 namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    
    
    ///<summary>
    /// Calculation for simule self-pull skills (i.e. pull the attacker)  
    ///</summary>
    public class SelfPullCalculation : AForcedMovementCalculation {
        
        ///<summary>
        /// Default constructor
        ///</summary>
        public SelfPullCalculation() : 
                base(GameLogicIDs.CombatFormulaIdentifiers.SelfPull) {
        }
        
        /// <summary>
        /// Passes agentId and targetId in the same order as the other variants, so which agent
        /// actually moves is decided inside the self-pull strategy, not by swapping arguments here.
        /// </summary>
        protected override IForcedMovementSimulationStrategy SelectStrategy(int agentId, int targetId, IForcedMovementSimulationStrategyFactory forcedMovementSimulationStrategyFactory) {
            return forcedMovementSimulationStrategyFactory.CreateSelfPullStrategy(agentId, targetId, Force);
        }
    }
}
