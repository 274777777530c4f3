/*
 * Shows the targets an ordinary skill can reach. It evaluates the skill for the active entity,
 * pairs the result with the skill and the entity's current cell, and passes that one parameter
 * object to each part in order. Unlike the area-of-effect counterpart, it keeps no on/off state
 * and does not touch the camera.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class AttackRangeVisualization : IAttackRangeVisualization
    {
        private readonly IMapRepresentation mMapRepresentation;
        private readonly Interfaces.Visualization.Picker.ITargetEvaluator mTargetEvaluator;
        private readonly IAttackRangeVisualizationPart[] mVisualizationParts;

        public AttackRangeVisualization(IMapRepresentation mapRepresentation, Interfaces.Visualization.Picker.ITargetEvaluator targetEvaluator,
                                        params IAttackRangeVisualizationPart[] visualizationParts)
        {
            mMapRepresentation = mapRepresentation;
            mTargetEvaluator = targetEvaluator;
            mVisualizationParts = visualizationParts;
        }

        /// <summary>
        /// Each call evaluates the skill again; nothing is cached between calls.
        /// </summary>
        public void VisualizeAvailableTargets(IVisualEntity activeEntity, RuntimeSkillData skill)
        {
            var visualizationParameters = CreateVisualizationParameters(activeEntity, skill);
            foreach (var visualizationPart in mVisualizationParts)
                visualizationPart.Visualize(visualizationParameters);
        }

        /// <summary>
        /// The evaluation runs before the cell lookup; neither depends on the other.
        /// </summary>
        private SkillSelectionVisualizationParameters CreateVisualizationParameters(IVisualEntity activeEntity, RuntimeSkillData skill)
        {
            var skillEvaluationResult = mTargetEvaluator.EvaluateSkill(activeEntity, skill);
            var currentCell = mMapRepresentation.GetCellCoordinates(activeEntity.WorldPosition);
            return new SkillSelectionVisualizationParameters(skillEvaluationResult, skill, currentCell);
        }

        /// <summary>
        /// The parts are cleared but kept, so a later VisualizeAvailableTargets can draw with them
        /// again.
        /// </summary>
        public void TurnOff()
        {
            foreach (var visualizationPart in mVisualizationParts)
                visualizationPart.Clear();
        }

        /// <summary>
        /// Disposes every part.
        /// </summary>
        public void Dispose()
        {
            foreach (var visualizationPart in mVisualizationParts)
                visualizationPart.Dispose();
        }
    }
}
