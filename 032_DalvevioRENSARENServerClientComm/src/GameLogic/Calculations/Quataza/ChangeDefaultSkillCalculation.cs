/*
 * Shared entity calculation that turns each entity it is run for into a
 * ChangeDefaultSkillCalculationResult carrying DefaultSkillId. The id is not checked here; the
 * skill lookup and the actual change happen when that result is applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeDefaultSkillCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// The definition id of the new default skill
        /// </summary>
        public int DefaultSkillId { get; set; }

        [UsedImplicitly]
        public ChangeDefaultSkillCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new ChangeDefaultSkillCalculationResult(entity, DefaultSkillId);
        }
    }
}
