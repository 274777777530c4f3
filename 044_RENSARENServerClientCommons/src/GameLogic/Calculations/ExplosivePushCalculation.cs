/*
 * Forced-movement calculation that asks the factory for an explosive push strategy built from the
 * source agent id and Force; the target id is passed in but not used.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ExplosivePushCalculation : AForcedMovementCalculation
    {
        #region Methods

        protected override IForcedMovementSimulationStrategy SelectStrategy(int agentId, int targetId, IForcedMovementSimulationStrategyFactory forcedMovementSimulationStrategyFactory)
        {
            return forcedMovementSimulationStrategyFactory.CreateExplosivePushStrategy(agentId, Force);
        }

        #endregion


        #region Constructors

        public ExplosivePushCalculation() : base(GameLogicIDs.CombatFormulaIdentifiers.ExplosivePush)
        {
        }

        #endregion
    }

}
