/*
 * Builds the visualization sequence that plays when a turn continues. The sequence is not built
 * once the mission has ended. Its steps run in order: the base class's VisualizationStart, then
 * the perception update storyboard from the shared DetectionUpdateStoryBoardFactory, then a
 * refresh of the active entity's skills and a skill reselection if needed, and finally the UI is
 * enabled again.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards
{
    internal class ContinueTurnStoryboardFactory : AnAgentTurnStoryboardFactory
    {
        private readonly DetectionUpdateStoryBoardFactory mDetectionUpdateStoryBoardFactory;

        public ContinueTurnStoryboardFactory(IScene scene, DetectionUpdateStoryBoardFactory detectionUpdateStoryBoardFactory)
            : base(scene)
        {
            mDetectionUpdateStoryBoardFactory = detectionUpdateStoryBoardFactory;
        }

        public IVisualizationItem CreateStoryboard(ContinueTurnEvent @event)
        {
            // A null result means there is nothing to visualize once the mission is over, so
            // callers must accept null.
            if (Scene.MissionHasEnded)
            {
                return null;
            }

            var queue = new VisualizationQueue();
            // The UI is enabled again only as the last step, after the detection update and the
            // skill refresh have run.
            return queue
                .ThenDo(() => VisualizationStart(@event))
                .Then(mDetectionUpdateStoryBoardFactory.CreateStoryboard(@event.PerceptionUpdates))
                .ThenDo(SkillViewModelUpdate)
                .ThenDo(SelectDefaultSkillIfNecessary)
                .ThenDo(() => Scene.MissionViewModel.SetUIDisabled(false));
        }

        private void SelectDefaultSkillIfNecessary()
        {
            // The selection is reset only when the active entity has no active skill. Calling
            // SelectSkill with both arguments null leaves the choice to the selection.
            if (Scene.Selection.ActiveEntity.ActiveSkill.Skill == null)
            {
                Scene.Selection.SelectSkill(null, null);
            }
        }
        
        private void SkillViewModelUpdate()
        {
            // The cast with as skips the refresh when the active entity's visual is not an
            // IVisualEntity, instead of throwing.
            var playerAgent = Scene.Selection.ActiveEntity.VisualEntity as IVisualEntity;
            if (playerAgent != null)
            {
                playerAgent.SkillsViewModel.UpdateAvailableSkills();
                playerAgent.SkillsViewModel.UpdateValidSkills();
            }
        }

    }
}
