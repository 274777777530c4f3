using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually ends a skill calculation result.
    /// </summary>
    public class VisuallyEndSkillCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyEndSkillCalculationResult"/> class.
        /// </summary>
        public VisuallyEndSkillCalculationResult(Entity target) : base(target)
        {
        }

        /// <summary>
        /// Creates the visualization item.
        /// </summary>
        /// <returns>
        /// A visualization item based on this calculation result.
        /// </returns>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // This result has no logic state change of its own. It only supplies a visualization
            // item that ends the skill on the target entity.
            return visualizationItemFactory.CreateVisuallyEndSkill(Target);
        }
    }
}
