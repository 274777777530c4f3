/*
 * Turns a reported noise into a published NoiseEvent and into reactions from the entities that can
 * hear it, and clears what a group heard when its turn ends. OnNoise publishes the event, gathers
 * every other entity with a HearingComponent and a position, and drops those out of range for
 * local noises. It then stores the noise in each listener's hearing memory and asks the reaction
 * system to react, recording each listener's visualizations separately. The recorded items go out
 * in one parallel queue, wrapped in a camera snapshot push and pop. Moving events start the noise
 * activity named in their locomotion parameters.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise
{
    public class NoiseSystem : AnEventPublisher, INoiseSystem, ITurnPhaseListener, IEventListener<MovingEvent>, IEventSystemInterest
    {
        /// <summary>
        /// Activity id that means "no noise activity"; On(MovingEvent) skips the activity when the
        /// parameters hold this value.
        /// </summary>
        private const int NoNoiseActivity = 0;

        private readonly EntitySystem mEntitySystem;
        private readonly IGameworldInstance mGameworld;

        /// <summary>
        /// Running stamp for NoiseData; OnNoise post-increments it, so the first noise gets 0, the
        /// next 1, and so on for this system's lifetime.
        /// </summary>
        private int mNoiseUpdateIndex;

        public NoiseSystem(IGameworldInstance gameworld)
        {
            mGameworld = gameworld;
            mEntitySystem = mGameworld.MetaSystemsContext.EntitySystem;
        }

        /// <summary>
        /// Publishing the NoiseEvent comes first, so subscribers see the noise before any reaction
        /// runs or any reaction visualization is published.
        /// </summary>
        public void OnNoise(Entity sourceEntity, IntVector2D noisePosition, NoiseType noiseType, int noiseId, int noiseRadius)
        {
            NoiseEvent eventData = new NoiseEvent
            {
                Position = noisePosition,
                Source = sourceEntity,
                Id = noiseId,
                Radius = noiseRadius,
                Type = noiseType
            };
            Publish(eventData);

            // The source entity is excluded by Id, so a noise never makes its own source react;
            // ToList is needed because RemoveEntitiesOutsideOfRange uses List.RemoveAll.
            var hearingEntities = mEntitySystem.Query(
                p => p.Id != sourceEntity.Id
                    && p.HasComponent<HearingComponent>()
                    && p.HasComponent<IPositionComponent>()
                ).ToList();

            // Only local noises are range-limited; any other type reaches every hearing entity
            // regardless of distance.
            if (noiseType == NoiseType.Local)
            {
                RemoveEntitiesOutsideOfRange(noisePosition, hearingEntities, noiseRadius);
            }

            bool anyReactionHappened = false;
            // All listeners share this one NoiseData, with the stamp taken before the increment.
            NoiseData entityNoiseData = new NoiseData(noisePosition, sourceEntity, noiseType, noiseId, mNoiseUpdateIndex++);
            ParallelVisualizationQueue parallelVisualizationQueue = new ParallelVisualizationQueue();
            foreach (Entity hearingEntity in hearingEntities)
            {
                // The collector records everything published while it exists, so each listener's
                // reaction visuals are captured on their own and kept apart from the others.
                using (VisualizationItemCollector vc = new VisualizationItemCollector(mGameworld))
                {
                    HearingComponent hearingComponent = hearingEntity.GetComponent<HearingComponent>();

                    // A listener that already holds this noise in its memory is skipped: no
                    // reaction and no visualization. EndTurn clears the memory, so the noise can
                    // count again after that.
                    if (hearingComponent.IsReoccuringEvent(entityNoiseData))
                    {
                        continue;
                    }
                    hearingComponent.PushData(entityNoiseData);

                    anyReactionHappened |= mGameworld.ReactionSystem.TryReactToNoise(hearingEntity, hearingComponent, entityNoiseData);

                    // FetchVisualizationQueue may be called only once per collector, which the
                    // per-entity using block guarantees.
                    parallelVisualizationQueue.Enqueue(vc.FetchVisualizationQueue());
                }
            }
            // Nothing is published when no listener produced visuals, so no camera snapshot is
            // pushed without a matching pop.
            PublishReactionVisualizations(parallelVisualizationQueue);
        }

        /// <summary>
        /// Uses the same truncated-distance rule as RemoveEntitiesOutsideOfRange, but rejects a
        /// radius of zero or less up front. It does not check for invalid positions.
        /// </summary>
        public bool DoesEntityHear(Entity hearingEntity, IntVector2D noisePosition, NoiseType noiseType, int noiseRadius)
        {
            if (noiseType == NoiseType.Local)
            {
                if (noiseRadius <= 0)
                {
                    return false;
                }

                AreaReachabilityCalculationStrategy strategy =
                    new AreaReachabilityCalculationStrategy();
                IntVector2D position1 = noisePosition;
                IntVector2D position2 = hearingEntity.GetAgentGridPosition();
                // The distance is truncated before comparing: with radius 3, a distance of 3.7
                // becomes 3 and is heard, while 4.0 is not.
                return (int)strategy.DistanceCalculator.CalculateDistance(position1, position2) <= noiseRadius;
            }
            // Non-local noises are always heard.
            return true;
        }

        [IgnoreForCoverage]
        public void PrepareStartTurn(StartTurnEvent @event)
        {
        }

        [IgnoreForCoverage]
        public void StartTurn(StartTurnEvent @event)
        {
        }

        [IgnoreForCoverage]
        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        /// <summary>
        /// Clearing hearing memory at the end of a group's turn lets the same noise trigger those
        /// entities again in a later turn.
        /// </summary>
        public void EndTurn(EndTurnEvent @event)
        {
            ClearWhatTeamHasHeard(@event.Group);
        }

        public void On(MovingEvent eventData)
        {
            int noiseActivity = eventData.LocomotionParameters.NoiseActivity;
            // The activity runs only when the event asks for it and the locomotion supplies a real
            // activity id, with the moving entity as executor and the event position as target.
            if (eventData.ExecuteNoiseActivtiy && noiseActivity != NoNoiseActivity)
            {
                mGameworld.ActivitySystem.RunActivity(noiseActivity, NullTriggerActivityContext.Instance, eventData.Entity, eventData.Position);
            }
        }

        /// <summary>
        /// Group members without a HearingComponent are skipped.
        /// </summary>
        private void ClearWhatTeamHasHeard(IEntityGroup group)
        {
            foreach (Entity entity in group)
            {
                var hearingComponent = entity.GetComponent<HearingComponent>();
                if (hearingComponent != null)
                {
                    hearingComponent.ClearData();
                }
            }
        }

        /// <summary>
        /// The output order is camera snapshot push, then the reaction queue, then the snapshot
        /// pop. A null or empty queue publishes none of the three.
        /// </summary>
        private void PublishReactionVisualizations(IVisualizationQueue reactionVisualization)
        {
            if (reactionVisualization == null || reactionVisualization.Count <= 0)
            {
                return;
            }

            var pushCameraSnapshotVisualizationItem = mGameworld.VisualizationItemFactory.CreatePushCameraSnapshotVisualizationItem();
            mGameworld.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.Empty, pushCameraSnapshotVisualizationItem));
            mGameworld.VisualizationPublisher.Publish(reactionVisualization);
            var popCameraSnapshotVisualizationItem = mGameworld.VisualizationItemFactory.CreatePopCameraSnapshotVisualizationItem(false, new PopCameraSnapshotConfig(), false, 1);
            mGameworld.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.Empty, popCameraSnapshotVisualizationItem));
        }

        /// <summary>
        /// If the noise position is invalid, nothing is removed and every hearing entity stays.
        /// Entities whose own position is invalid are always removed. Example with radius 5:
        /// distance 5.9 truncates to 5 and is kept, while 6.0 is removed.
        /// </summary>
        private void RemoveEntitiesOutsideOfRange(IntVector2D noisePosition, System.Collections.Generic.List<Entity> hearingEntities, int noiseRadius)
        {
            if (noisePosition.InValid)
            {
                return;
            }

            AreaReachabilityCalculationStrategy strategy = new AreaReachabilityCalculationStrategy();

            hearingEntities.RemoveAll((hearingEntity) =>
            {
                var hearingEntityPosition = hearingEntity.GetAgentGridPosition();
                if (hearingEntityPosition.InValid)
                {
                    return true;
                }
                return (int)strategy.DistanceCalculator.CalculateDistance(noisePosition, hearingEntityPosition) > noiseRadius;
            });
        }
    }
}
