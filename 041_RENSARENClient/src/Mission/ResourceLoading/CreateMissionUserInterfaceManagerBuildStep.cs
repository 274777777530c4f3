/*
 * Mission build step that creates the campaign mission UI manager from the context's UI factory
 * and static data. It stores the manager in Context.MissionUiManager and then signals that the
 * step is finished.
 */
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Client.UserInterface;
using MissionUserInterfaceManager = RENSAREN.Client.UserInterface.Campaign.MissionUserInterfaceManager;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	public class CreateMissionUserInterfaceManagerBuildStep : Mission.AMissionBuildStep
	{
		public CreateMissionUserInterfaceManagerBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", "CreateMissionUserInterfaceManagerBuildStep", "Execute"));

			var missionUiManager = new MissionUserInterfaceManager(Context.UiFactory, Context.StaticData);

			Context.MissionUiManager = missionUiManager;
			OnFinishedCallback();
		}
	}
}
