/*
 * Turns the source toward its first target: it builds a timeline calculation with a fixed 0.2
 * duration and a target-area context provider, then applies it once for the first entry of the
 * target workspaces.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AimAtFirstTargetCalculation : ASourceCalculation
    {
        [UsedImplicitly]
        public AimAtFirstTargetCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var rotationCalculation = new TimelineCalculation
            {
                TimelinePrefab = "Timelines/Weapons/AimAtTargetTimeline",
                Parameters = new Dictionary<string, object> {{"Duration", 0.2f}},
                ContextProviders = {new TargetAreaTimelineContext()}
            };

            // With an empty target collection the first entry's Key is null, and the method
            // returns before any rotation result is added.
            var firstTarget = activityParameters.TargetWorkspaces.FirstOrDefault();
            if (firstTarget.Key == null)
            {
                return;
            }

            // Only the first target gets the timeline, even when several targets are present.
            rotationCalculation.ApplyTo(new Gameworld.EntityCalculationParameters(firstTarget.Key, activityParameters));
        }
    }
}
