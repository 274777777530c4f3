/*
 * Campaign command that builds an enemy field-of-view visualization from the gameworld's runtime
 * grid, area calculator and line-of-sight evaluator, subscribes it to gameworld events and adds it
 * to the mission's list. It then forces a detection update for all entities inside a visualization
 * unit publisher and publishes the result as a skill event, so the detection state goes out right
 * after the visualization is attached.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly, IgnoreForCoverage]
    public class ActivateEnemyFieldOfViewCommand : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var mission = unityClientCommandContext.Mission;
            var gameworldInstance = mission.GameworldInstance;

            EnemyFieldOfViewVisualization fieldOfViewVisualization = EnemyFieldOfViewVisualization.Create(gameworldInstance.RuntimeGrid, gameworldInstance.AreaCalculator, gameworldInstance.LineOfSightEvaluator);

            // Event interest is registered before the detection update below is published.
            gameworldInstance.AddEventInterest(fieldOfViewVisualization);

            mission.FieldOfViewVisualizations.Add(fieldOfViewVisualization);

            using (new VisualizationUnitPublisher(gameworldInstance))
            {
                var result = gameworldInstance.DetectionSystem.UpdateAllEntities();
                var item = gameworldInstance.VisualizationItemFactory.CreateDetectionSystemUpdateItem(result);
                // The event is published with Guid.Empty instead of the identifier of a skill
                // activation.
                gameworldInstance.VisualizationPublisher.Publish(new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback.VisualizationSkillEventArgs(System.Guid.Empty, item));

            }
        }

        public override string GetUsage()
        {
            return "ActivateEnemyFieldOfViewCommand: Activate the enemy field of view visualization";
        }
    }
}
