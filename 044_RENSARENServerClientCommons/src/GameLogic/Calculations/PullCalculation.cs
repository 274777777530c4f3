/*
 * Specializes the forced-movement calculation for pulls: the base class supplies the agent and
 * target ids and its Force value, and this class only picks which simulation strategy the factory
 * builds.
 */
using RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

 namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    
    
    ///<summary>
    /// Calculation for simule pull skills  
    ///</summary>
    public class PullCalculation : AForcedMovementCalculation {
        
        ///<summary>
        /// Default constructor
        ///</summary>
        public PullCalculation() : 
                base(GameLogicIDs.CombatFormulaIdentifiers.Pull) {
        }
        
        /// <summary>
        /// Passes both ids and Force to the factory's pull strategy; only this call and the formula
        /// identifier set it apart from the push and self-pull variants.
        /// </summary>
        protected override IForcedMovementSimulationStrategy SelectStrategy(int agentId, int targetId, IForcedMovementSimulationStrategyFactory forcedMovementSimulationStrategyFactory) {
            return forcedMovementSimulationStrategyFactory.CreatePullStrategy(agentId, targetId, Force);
        }
    }
}
