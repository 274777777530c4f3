/*
 * Coordinates the area-of-effect preview. Each call evaluates the skill for the caster and anchor
 * once and hands the same parameters to every visualization part. The first call after
 * construction or after TurnOff switches the camera into its area-of-effect mode. TurnOff restores
 * the camera and clears every part, while Dispose only disposes the parts.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class AreaOfEffectVisualization : IAreaOfEffectVisualization
    {
        private readonly IMapRepresentation mMapRepresentation;
        private readonly ISkillCameraController mCameraController;
        private readonly Interfaces.Visualization.Picker.ITargetEvaluator mTargetEvaluator;
        private readonly IAoESkillSelectionVisualizationPart[] mVisualizationParts;

        /// <summary>
        /// Records whether the camera has entered area-of-effect mode, so repeated anchor updates
        /// push camera settings only once.
        /// </summary>
        private bool mEnabled;

        public AreaOfEffectVisualization(IMapRepresentation mapRepresentation, ISkillCameraController cameraController,
                                         Interfaces.Visualization.Picker.ITargetEvaluator targetEvaluator, params IAoESkillSelectionVisualizationPart[] visualizationParts)
        {
            mMapRepresentation = mapRepresentation;
            mCameraController = cameraController;
            mTargetEvaluator = targetEvaluator;
            mVisualizationParts = visualizationParts;
        }

        public void VisualizeAreaOfEffect(IVisualEntity activeEntity, RuntimeSkillData skill, IntVector2D anchor)
        {
            // Camera mode is entered before any part draws.
            if (!mEnabled) 
                TurnOn();
            var visualizationParameters = CreateVisualizationParameters(activeEntity, skill, anchor);
            foreach (var visualizationPart in mVisualizationParts)
                visualizationPart.Visualize(visualizationParameters);
        }

        /// <summary>
        /// The caster's current cell comes from the map representation and the evaluation from the
        /// target evaluator; both go into one parameter object shared by all parts.
        /// </summary>
        private AoESkillSelectionVisualizationParameters CreateVisualizationParameters(IVisualEntity activeEntity, RuntimeSkillData skill, IntVector2D anchor)
        {
            var currentCell = mMapRepresentation.GetCellCoordinates(activeEntity.WorldPosition);
            var skillEvaluationResult = mTargetEvaluator.EvaluateAoESkill(activeEntity, skill, anchor);
            return new AoESkillSelectionVisualizationParameters(skillEvaluationResult, skill, currentCell, anchor);
        }

        /// <summary>
        /// Resets the flag as well, so the next VisualizeAreaOfEffect enters camera mode again.
        /// </summary>
        public void TurnOff()
        {
            mCameraController.LeaveAreaOfEffectSkill();
            foreach (var visualizationPart in mVisualizationParts)
                visualizationPart.Clear();
            mEnabled = false;
        }

        private void TurnOn()
        {
            mCameraController.EnterAreaOfEffectSkill();
            mEnabled = true;
        }

        public void Dispose()
        {
            foreach (var visualizationPart in mVisualizationParts)
                visualizationPart.Dispose();
        }
    }
}
