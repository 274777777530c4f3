/*
 * Reads a bomb time from the source workspace's trigger activity context and adds a
 * SetUpTimeBombCalculationResult for the source entity, which applies that time when it runs.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {

    public class SetUpTimeBombCalculation : ASourceCalculation {

        public SetUpTimeBombCalculation() {
        }

        // ---  ISourceCalculation implementation

        public override void ApplyTo(ActivityParameters activityContext) {
            // Defaults to 0 when the BombTime entry is absent, so the result then writes a tick
            // interval of 0.
            int bombTime = 0;
            if (activityContext.SourceWorkspace.TriggerActivityContext.HasNumber(SkillParameters.BombTime)) {
                bombTime = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(SkillParameters.BombTime);
            }

            // Filed as a source result, so the result is aimed at the activity's source and not at
            // any target entity.
            activityContext.ResultBuilder.AddSourceResult(new SetUpTimeBombCalculationResult(activityContext.Source, bombTime));
        }
    }
}
