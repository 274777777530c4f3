/*
 * Scales the source workspace's chance for success by Modifier; for example, 0.8 with a modifier
 * of 0.5 gives 0.4. The default of 1.0 leaves it unchanged, and repeated applications multiply
 * together.
 */
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChanceToHitModificationCalculation : AnEntityCalculation
    {
        public float Modifier { get; set; } = 1.0f;

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            SourceCalculationWorkspace sourceCalculationWorkspace = parameters.SourceWorkspace;

            sourceCalculationWorkspace.ChanceForSuccess = sourceCalculationWorkspace.ChanceForSuccess * this.Modifier;
        }
    }
}
