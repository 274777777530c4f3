/*
 * Mission build step that creates the gameworld controller and stores it in the context. The
 * controller is built from the match configuration, static data, entity factory, meta systems,
 * level and random generator, together with a new factory manager and simulation factory.
 */
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	public class CreateGameworldControllerBuildStep : Mission.AMissionBuildStep
	{
		public CreateGameworldControllerBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", "CreateGameworldControllerBuildStep", "Execute"));
			var gameworldFactoryManager = new GameworldFactoryManager();

			var simulationFactory = new SimulationFactory();

			var gameworldControllerFactory = new GameworldControllerFactory();
			Context.GameworldController = gameworldControllerFactory.Create(
				Context.MatchConfiguration,
				Context.StaticData,
				gameworldFactoryManager,
				simulationFactory,
				Context.EntityFactory,
				Context.MetaSystemsContext,
				Context.Level,
				Context.RandomNumberGenerator);
			// The communication target and AI steps read Context.GameworldController, so it is
			// assigned before this signal.
			OnFinishedCallback();
		}
	}
}
