/*
 * Console command that creates a scene GameObject carrying a VisualGameworldStateTrackerComponent.
 * The tracker is initialized from the environment entity's VisualGameworldStateComponent and then
 * registered as a listener on it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Gameplay;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class ShowStatusValuesCommand : ACampaignCommand
    {
        protected override void Execute(Contexts.CampaignCommandContext unityClientCommandContext)
        {
            if (unityClientCommandContext.Mission == null)
            {
                // Without a mission, it logs an error naming this method and stops.
                Logger.Default.Error($"{nameof(ShowStatusValuesCommand)}.{nameof(Execute)}(): ");
                return;
            }

            var component =
                    unityClientCommandContext.Mission.GameworldInstance.EnvironmentEntity
                                             .GetComponent<VisualGameworldStateComponent>();

            // A new GameObject is created on every execution. InitializeFrom runs before
            // AddListener, so the tracker starts from the current state before it receives any
            // notifications.
            var trackerComponent = new GameObject("___VisualGameworldState").AddComponent<VisualGameworldStateTrackerComponent>();
            trackerComponent.InitializeFrom(component);

            component.AddListener(trackerComponent);
        }

        public override string GetUsage()
        {
            return "Usage: ShowStatusValues";
        }
    }
}
