/*
 * Captures the target's dead and unconscious flags when applied to the logic state and passes them
 * to the visualization factory when the visualization item is created.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetDeadOrUnconsciousAnimationParametersCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Both flags stay false until ApplyLogicStateChanges runs, so creating the visualization
        /// item earlier reports the target as neither dead nor unconscious.
        /// </summary>
        private bool mIsDead;
        private bool mIsUnconscious;

        public SetDeadOrUnconsciousAnimationParametersCalculationResult(Entity entity) : base(entity)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateSetDeadOrUnconsciousAnimationParameters(Target, mIsUnconscious, mIsDead);
        }

        public override LogicStateResult ApplyLogicStateChanges(global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            mIsDead = Target.IsAgentDead();
            mIsUnconscious = Target.IsAgentUnconscious();
            return LogicStateResult.Continue;
        }
    }
}
