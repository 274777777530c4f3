using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Creates the campaign mission from the gameworld controller and the command link, so it has
    /// to run after both steps; the mission owns the controller from here on.
    /// </summary>
    public class CreateMissionInstanceBuildStep : AMissionBuildStep
    {
        public CreateMissionInstanceBuildStep(MissionBuilderContext context) : base(context)
        {
        }

        public override void Execute()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", nameof(CreateMissionInstanceBuildStep), nameof(Execute)));
            // Once everything is disposed, assets the level left behind are unloaded.
            var resourceManager = new DefaultMissionResourceManager(() => Resources.UnloadUnusedAssets());
            resourceManager.Add(Context.GameworldController);
            Context.Result = new CampaignMissionInstance(Context.GameworldController, Context.GameworldCommunicationTarget, Context.Level, resourceManager);
            OnFinishedCallback();
        }
    }
}
