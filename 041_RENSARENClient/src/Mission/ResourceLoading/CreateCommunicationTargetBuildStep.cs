/*
 * Mission build step that chooses the gameworld communication target. In a multiplayer game the
 * target also gets the multiplayer manager, the entity system, the random generator and the base
 * configuration; otherwise a plain target is built. Both kinds share a new command factory,
 * processor and buffer bound to the gameworld controller, so the controller must already be in the
 * context.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Client.Multiplayer;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	public class CreateCommunicationTargetBuildStep : Mission.AMissionBuildStep
	{
		public CreateCommunicationTargetBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			// The command factory gets the same random generator that the multiplayer target
			// receives, and tracing is switched by the base configuration.
			var commandFactory = new CommandFactory(Context.GameworldController, Context.BaseConfiguration.EnableCommandTracing, Context.RandomNumberGenerator);
			var commandProcessor = new GameworldCommandProcessor(new SimulationLogContext(), Context.GameworldController);
			var commandBuffer = new CommandBuffer();
			if (Context.MultiplayerManager.IsMultiplayerGame)
			{
				RENSAREN.Core.Compatibility.Logging.Logger.Default.Info(string.Format("{0}.{1}(): Created {2}", "CreateCommunicationTargetBuildStep", "Execute", "MultiplayerGameworldCommunicationTarget"));
				Context.GameworldCommunicationTarget = new MultiplayerGameworldCommunicationTarget(
					Context.GameworldController,
					commandFactory,
					commandProcessor,
					commandBuffer,
					Context.MultiplayerManager,
					Context.MetaSystemsContext.EntitySystem,
					Context.RandomNumberGenerator,
					Context.BaseConfiguration);
			}
			else
			{
				RENSAREN.Core.Compatibility.Logging.Logger.Default.Info(string.Format("{0}.{1}(): Created {2}", "CreateCommunicationTargetBuildStep", "Execute", "GameworldCommunicationTarget"));
				Context.GameworldCommunicationTarget = new GameworldCommunicationTarget(Context.GameworldController, commandFactory, commandProcessor, commandBuffer);
			}
			// The target is stored in the context before the finish signal, because later steps
			// such as AI setup read Context.GameworldCommunicationTarget.
			OnFinishedCallback();
		}
	}
}
