using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	/// <summary>
	/// Announces the gameworld, starts the mission and the command link, then announces that the
	/// mission is ready.
	/// </summary>
	public class StartMissionBuildStep : Mission.AMissionBuildStep
	{
		public StartMissionBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", "StartMissionBuildStep", "Execute"));

			IGameworldInstance gameworldInstance = Context.GameworldController.Gameworld;
			using (var publisher = new VisualizationUnitPublisher(gameworldInstance))
			{
				using (var eventPublisher = new EventPublisher(Context.MetaSystemsContext.EventSystem))
				{
					eventPublisher.PublishEvent(new GameworldInstanceCreatedEvent { GameworldInstance = gameworldInstance });
				}
			}

			// The mission is started before the communication target, and both follow the created
			// event, so listeners see the world before any command flows.
			Context.GameworldController.StartMission();
			Context.GameworldCommunicationTarget.Start();
			using (var publisher = new VisualizationUnitPublisher(gameworldInstance))
			{
				using (var eventPublisher = new EventPublisher(Context.MetaSystemsContext.EventSystem))
				{
					eventPublisher.PublishEvent(new LogicMissionReadyEvent { GameworldInstance = gameworldInstance });
					// The ready events are published only after both starts; this step never calls
					// OnFinishedCallback, so it is meant to be the last step. The client's event is a
					// logic ready event too and reaches that event's listeners, so it carries the
					// gameworld as well.
					eventPublisher.PublishEvent(new ClientMissionReadyEvent { GameworldInstance = gameworldInstance, MissionInstance = Context.Result });
				}
			}
		}
	}
}
