/*
 * Console command that removes every enemy field-of-view visualization of the current mission.
 * Each one is disposed, removed from the mission's visualization list and unregistered from the
 * gameworld event system. When no mission is loaded it returns silently.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [IgnoreForCoverage]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class RemoveEnemyFieldOfViewCommand : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            IMissionInstance mission = unityClientCommandContext.Mission;
            if (mission == null)
            {
                return;
            }
            IGameworldInstance gameworldInstance = mission.GameworldInstance;

            // For each visualization found, Dispose, Remove and Unregister run in that order.
            foreach (EnemyFieldOfViewVisualization enemyFieldOfViewVisualization in mission
                    .FieldOfViewVisualizations.Get<EnemyFieldOfViewVisualization>())
            {
                enemyFieldOfViewVisualization.Dispose();
                mission.FieldOfViewVisualizations.Remove(enemyFieldOfViewVisualization);
                gameworldInstance.MetaSystemsContext.EventSystem.Unregister(enemyFieldOfViewVisualization);
            }
        }

        public override string GetUsage()
        {
            return "RemoveEnemyFieldOfView: Removes the enemy field of view visualization";
        }
    }
}
