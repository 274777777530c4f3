/*
 * Sets a fixed chance for success on the source workspace and reports the same value as the
 * maximum chance for tooltips. With IgnoreForDryRun set, dry-run activities leave the chance
 * untouched, while tooltips still show CtHValue.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class StaticChanceToHitCalculation : ASourceCalculation, ITooltipRelevantCalculation {
        public float CtHValue { get; set; }
        public bool IgnoreForDryRun { get; set; }

        [UsedImplicitly]
        public StaticChanceToHitCalculation() {
        }
        
        public void UpdateTooltipInformations(TooltipCollectorParameters parameters) {
            parameters.MaxChanceForSuccess = CtHValue;
        }

        public override void ApplyTo(ActivityParameters activityContext) {
            if (IgnoreForDryRun && activityContext.Usage == ActivityUsage.DryRun) {
                return;
            }
            
            // Assigns the value rather than combining it with any chance already on the workspace.
            activityContext.SourceWorkspace.ChanceForSuccess = CtHValue;
        }
    }
}
