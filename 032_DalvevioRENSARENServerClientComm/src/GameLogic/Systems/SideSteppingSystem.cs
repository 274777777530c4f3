/*
 * When a group's turn reaches SimulationEndTurn, tries to run the leave-side-stepping activity for
 * each member. It then publishes one visualization item that validates the orientation of the
 * whole group.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// Processes moved entities to correct their orientation.
    /// </summary>
    public class SideSteppingSystem : ISideSteppingSystem, IEventListener<TurnPhaseChangedEvent>
    {
        private readonly IGameworldInstance mGameworldInstance;

        public SideSteppingSystem(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void On(TurnPhaseChangedEvent eventData)
        {
            if (eventData.NewPhase == TurnPhase.SimulationEndTurn)
            {
                foreach (var movedEntity in eventData.Group.Members)
                {
                    // Each entity is both the source and the target of its own activity, and the
                    // Try variant is used for each attempt.
                    mGameworldInstance.ActivitySystem.TryRunActivity(
                        GameLogicIDs.Activities.LeaveSideStepping,
                        new NullTriggerActivityContext(),
                        movedEntity,
                        movedEntity.GetAgentGridPosition(),
                        movedEntity,
                        null);
                }

                // The orientation check is published once per group, after all the activities have
                // run, and covers every member in a single item.
                mGameworldInstance.VisualizationPublisher.Publish(
                    mGameworldInstance.VisualizationItemFactory.CreateValidateEntityOrientationVisualizationItem(
                        eventData.Group.Members));
            }

        }
    }
}
