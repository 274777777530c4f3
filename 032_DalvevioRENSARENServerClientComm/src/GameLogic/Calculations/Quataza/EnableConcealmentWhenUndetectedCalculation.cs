/*
 * Turns on concealment for an activity's source when no hostile detector currently sees it. The
 * calculation queues one result for the source. Applying that result does nothing if the source
 * has no ConcealmentComponent. Otherwise it scans entities with a DetectionComponent and stops at
 * the first one that can break concealment, sees the source, and is not friendly to it in the
 * environment's team relationships. If none qualifies, concealment is enabled and the concealment
 * system puts the source into stealth mode.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class EnableConcealmentWhenUndetectedCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.ResultBuilder.AddSourceResult(
                new EnableConcealmentWhenUndetectedCalculationResult(
                    activityParameters.Source
                )
            );
        }
    }

    public class EnableConcealmentWhenUndetectedCalculationResult : ACalculationResult
    {
        public EnableConcealmentWhenUndetectedCalculationResult(Entity target)
            : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (!Target.TryGetComponent(out ConcealmentComponent concealmentComponent))
            {
                return ControlFlowResult.Continue;
            }

            var detectedEntities = gameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<DetectionComponent>();

            var environmentTeam = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();

            // A target without a team cannot fail the team check below, so no detector blocks it
            // and concealment is always enabled.
            Target.TryGetComponent(out TeamComponent targetTeamComponent);

            foreach (var detector in detectedEntities)
            {
                if (!detector.Key.TryGetComponent<DetectionComponent>(out var detectorDetectionComponent)
                    || detectorDetectionComponent.CanBreakOthersConcealment)
                {
                    detector.Key.TryGetComponent(out TeamComponent detectorTeamComponent);

                    // Detectors without a team are skipped, as are friendly ones, whatever they
                    // see.
                    if (detectorDetectionComponent.VisibleAgentsNear.Contains(Target)
                        && detectorTeamComponent != null
                        && targetTeamComponent != null
                        && !environmentTeam.GetRelationship(detectorTeamComponent.Team.ID, targetTeamComponent.Team.ID).Friendly)
                    {
                        // Every path returns Continue; a target that is seen just keeps its
                        // current concealment state.
                        return ControlFlowResult.Continue;
                    }
                }
            }

            // Both flags are set, so concealment that was temporarily disabled is restored as
            // well.
            concealmentComponent.HasConcealmentAbility = true;
            concealmentComponent.TemporarilyDisabled = false;

            gameworldInstance.ConcealmentSystem.SetIsInStealthMode(Target, true);

            return ControlFlowResult.Continue;
        }
    }
}
