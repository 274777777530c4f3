using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually starts a skill calculation.
    /// </summary>
    public class VisuallyStartSkillCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Gets or sets the skill id.
        /// </summary>
        /// <value>
        /// The skill id.
        /// </value>
        public int SkillId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyStartSkillCalculation"/> class.
        /// </summary>
        [UsedImplicitly]
        public VisuallyStartSkillCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            // A one-element array is returned through the multiple-results override. SkillId is
            // read at generation time, so a change to it afterwards does not reach results that
            // were already built.
            return new ICalculationResult[]
            {
                new VisuallyStartSkillCalculationResult(entity, SkillId)
            };
        }
    }
}
