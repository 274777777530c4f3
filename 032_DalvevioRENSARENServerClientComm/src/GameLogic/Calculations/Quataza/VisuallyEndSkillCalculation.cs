using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually ends a skill calculation.
    /// </summary>
    public class VisuallyEndSkillCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyEndSkillCalculation"/> class.
        /// </summary>
        [UsedImplicitly]
        public VisuallyEndSkillCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Only the entity is passed on. The calculation parameters are not read, so the skill
            // end does not depend on the source or on any context entry.
            return new VisuallyEndSkillCalculationResult(entity);
        }
    }
}
