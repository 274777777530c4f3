/*
 * Puts the source into overwatch over the activity's target area in one of two ways, chosen by
 * whether a skill id is configured.
 */
#region

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class OverwatchCalculation : ASourceCalculation
    {
        public int OverwatchSkillId { get; set; }

        public bool IsAreaOverwatch { get; set; }

        [ReSharper.UsedImplicitlyAttribute]
        public OverwatchCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // With no skill id set, the skill is resolved later, from the source's selected item,
            // when the deferred result is applied.
            if (OverwatchSkillId == 0)
            {
                activityContext.ResultBuilder.AddSourceResult(new OverwatchCalculationResult(activityContext.Source, activityContext.TargetArea, IsAreaOverwatch));

                return;
            }

            // A configured id skips that lookup and attaches the component directly; Armed and
            // Permanent are left to whatever the component starts with.
            var overwatchComponent = new OverwatchComponent
            {
                ActivityID = OverwatchSkillId,
                OverwatchArea = activityContext.TargetArea,
                IsAreaOverwatch = IsAreaOverwatch
            };

            activityContext.ResultBuilder.AddSourceResult(new AddComponentCalculationResult(activityContext.Source, overwatchComponent));
        }
    }
}
