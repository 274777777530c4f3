using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually start skill calculation result
    /// </summary>
    public class VisuallyStartSkillCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Skill id.
        /// </summary>
        private readonly int mSkillId;

        /// <summary>
        /// Flag whether this start skill should visually be performed.
        /// </summary>
        private bool mShouldExplicitlyPerformVisible;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyStartSkillCalculationResult" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="skillId">The skill identifier.</param>
        public VisuallyStartSkillCalculationResult(Entity entity, int skillId) : base(entity)
        {
            // The skill id is fixed when the result is built. Later edits to the calculation do
            // not change this result.
            mSkillId = skillId;
        }

        /// <summary>
        /// Applies the logic state changes.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The return value of this call is discarded.
            Target.GetAgentGridPosition();
            // The flag is reset to false on every apply. The visualization created afterwards
            // therefore always receives false unless something changes it between the two calls.
            mShouldExplicitlyPerformVisible = false;
            return LogicStateResult.Continue;
        }

        /// <summary>
        /// Creates the visualization item.
        /// </summary>
        /// <returns>
        /// A visualization item based on this calculation result.
        /// </returns>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // This depends on ApplyLogicStateChanges having run first, because it sets the flag
            // passed here.
            return visualizationItemFactory.CreateStartSkillVisualization(Target, mSkillId, mShouldExplicitlyPerformVisible);
        }
    }
}
