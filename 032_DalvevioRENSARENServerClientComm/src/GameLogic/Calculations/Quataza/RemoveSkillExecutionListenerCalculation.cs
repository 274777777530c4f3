/*
 * Passes the configured listener Id into a RemoveSkillExecutionListenerCalculationResult for each
 * entity. The listener is removed from the SkillExecutionSystem only when that result is applied.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Removes a skill execution listener by id
    /// PARAMETERS:
    /// "id":xxxx
    /// number:xxx|<see cref="Definitions.SkillParameterNames.Id" />
    /// </summary>
    public class RemoveSkillExecutionListenerCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Used exactly as configured, with no fallback to context values when it is 0.
        /// </summary>
        public int Id { get; set; }

        [UsedImplicitly]
        public RemoveSkillExecutionListenerCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new RemoveSkillExecutionListenerCalculationResult(entity, Id);
        }
    }
}
