/*
 * Specializes the forced-movement calculation for pushes: the base class provides the agent id,
 * target id and Force, and this class chooses the push simulation strategy from the factory.
 */
using System;using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations  {
    
    
    ///<summary>
    /// Calculation for simule push skills  
    ///</summary>
    public class PushCalculation : AForcedMovementCalculation {
        
        
        ///<summary>
        /// Default constructor
        ///</summary>
        public PushCalculation() : 
                base(GameLogicIDs.CombatFormulaIdentifiers.Push) {
        }
        
        /// <summary>
        /// Same arguments as the pull and self-pull variants, in the same order; only the factory
        /// method differs, so the movement direction comes entirely from the strategy the factory
        /// returns.
        /// </summary>
        protected override IForcedMovementSimulationStrategy SelectStrategy(int agentId, int targetId, IForcedMovementSimulationStrategyFactory forcedMovementSimulationStrategyFactory) {
            return forcedMovementSimulationStrategyFactory.CreatePushStrategy(agentId, targetId, Force);
        }
    }
}
