/*
 * Marks one target entity as scouted. When the target has a ScoutStateComponent that is not yet in
 * the scouted state, ApplyLogicStateChanges adds a ChangeStateCalculationResult to its
 * LogicStateResult and remembers the target. CreateVisualizationItem reads that remembered entity,
 * so it must run after the apply step.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ScoutCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Null until ApplyLogicStateChanges finds an unscouted target. It stays null when the
        /// target lacks the component or is already scouted, and CreateVisualizationItem then
        /// returns null instead of an agent view update.
        /// </summary>
        private Entity mScoutedEntity;

        public ScoutCalculationResult(Entity target)
            : base(target)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            LogicStateResult result = new LogicStateResult();

            ScoutStateComponent scoutStateComponent;
            if (Target.TryGetComponent(out scoutStateComponent) && scoutStateComponent.CurrentState.Id != GameLogicIDs.States.ScoutStateScouted)
            {
                result.AddQueued(new ChangeStateCalculationResult(Target, scoutStateComponent, GameLogicIDs.States.ScoutStateScouted));
                mScoutedEntity = Target;
            }

            return result;
        }

        public override Visualization.IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            if (mScoutedEntity == null)
            {
                return null;
            }

            return visualizationItemFactory.CreateWorldMapAgentViewUpdateItem(mScoutedEntity);
        }
    }
}
