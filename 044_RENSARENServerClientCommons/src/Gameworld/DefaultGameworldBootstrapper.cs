/*
 * Builds the gameworld controller and a command-handling communication target for one match, and
 * exposes them and parts of the gameworld once Initialize has run. The constructor only stores the
 * match data and creates a controller factory. Initialize creates one time-seeded XOR-shift random
 * number generator and hands that same instance to both the controller factory and the command
 * factory. Every public getter and SetGameworldFeedback calls RequireInitialization first, so
 * using them before Initialize throws InvalidOperationException. Calling Initialize again replaces
 * the controller and target with new ones.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using Dalvevio.GameLogic.StatusEffects;

namespace RENSAREN.ServerClientCommons.Gameworld {
  public class DefaultGameworldBootstrapper : IGameworldBootstrapper {
    public DefaultGameworldBootstrapper(IPlayerInfoCollection playerInfos, IStaticData staticData, IMatchSpecificData specificData) {
      mSpecificData = specificData;
      mGameworldControllerFactory = new GameworldControllerFactory(playerInfos, staticData);
    }

    /// <summary>
    /// The controller must be created before the communication target, because the target is
    /// assembled from the same command context. mInitialized is set only after both steps succeed,
    /// so if either throws on a first call the object stays unusable.
    /// </summary>
    public void Initialize(IEnumerable<TileEffectDefinition> tileEffects, IGameGrid gameGrid, object logContext) {
      // This generator instance is passed to the controller factory here and to the command
      // factory in CreateCommunicationTarget.
      var randomNumberGeneratorTemplate = XORShiftRandomNumberGenerator.CreateRandomNumberGeneratorShuffeldByTime();
      var commandContext = CreateGameworldController(tileEffects, gameGrid, randomNumberGeneratorTemplate, mSpecificData);

      mGameworldController = commandContext.GameworldController;
      mCommunicationTarget = CreateCommunicationTarget(commandContext, logContext, randomNumberGeneratorTemplate);
      mInitialized = true;
    }

    /// <summary>
    /// Creates a new status effect dispatcher factory for each call and passes it to the controller
    /// factory together with the grid, the generator, the tile effects and the match data.
    /// </summary>
    private DefaultCommandContext CreateGameworldController(IEnumerable<TileEffectDefinition> tileEffects,
                                                       IGameGrid gameGrid,
                                                       IRandomNumberGenerator xorShiftRandomNumberGenerator, IMatchSpecificData specificData) {
      var statusEffectManagerFactory = new StatusEffectDispatcherFactory(true);
      var commandContext = mGameworldControllerFactory.Create(gameGrid, xorShiftRandomNumberGenerator, statusEffectManagerFactory, tileEffects,specificData);
      return commandContext;
    }

    /// <summary>
    /// Wires a command factory, a command processor fed with the gameworld's mission end evaluator,
    /// and a composite buffer into one GameworldCommunicationTarget around the same controller.
    /// </summary>
    private static IGameworldCommunicationTarget CreateCommunicationTarget(DefaultCommandContext commandContext, object logContext, IRandomNumberGenerator randomNumberGenerator) {
      var commandFactory = new CommandFactory(
        commandContext.GameworldController,  randomNumberGenerator);

      var commandProcessor = new GameworldCommandProcessor(logContext, commandContext, commandContext.GameworldController.Gameworld.MissionEndEvaluator);
      var combinedCommandBuffer = new CompositeCommandBuffer();
      // The composite holds exactly one CommandBuffer at this point.
      combinedCommandBuffer.AddCommandBuffer(new CommandBuffer());

      var newCommunicationTarget = new GameworldCommunicationTarget(commandContext.GameworldController, commandFactory,
                                                                    commandProcessor, combinedCommandBuffer);
      return newCommunicationTarget;
    }

    public void SetGameworldFeedback(IGameworldPresentationSystem presentationSystem) {
      RequireInitialization("SetGameworldFeedback");
      mGameworldController.SetGameworldFeedback(presentationSystem);
    }

    public IGameworldCommunicationTarget CommunicationTarget {
      get {
        RequireInitialization("GameworldCommunicationTarget");
        return mCommunicationTarget;
      }
    }

    public IMapRepresentation MapRepresentation {
      get {
        RequireInitialization("MapRepresentation");
        return mGameworldController.Gameworld.MapRepresentation;
      }
    }

    public IEntitySystem EntitySystem {
      get {
        RequireInitialization("EntitySystem");
        return mGameworldController.Gameworld.EntitySystem;
      }
    }

    public ICoreAgentPowersController CoreAgentPowersController {
      get {
        RequireInitialization("CoreAgentPowersController");
        return mGameworldController.Gameworld.CoreAgentPowersController;
      }
    }

    public IGameworldController GameworldController {
      get {
        RequireInitialization("GameworldController");
        return mGameworldController;
      }
    }

    /// <summary>
    /// The member name goes into the message, for example "The gameworld bootstrapper must be
    /// initialized, before MapRepresentation can be used."
    /// </summary>
    private void RequireInitialization(string memberName) {
      if (mInitialized)
        return;

      var exceptionMessage = string.Format("The gameworld bootstrapper must be initialized, before {0} can be used.",
                                           memberName);
      throw new InvalidOperationException(exceptionMessage);
    }

    private readonly IMatchSpecificData mSpecificData;
    private readonly GameworldControllerFactory mGameworldControllerFactory;
    /// <summary>
    /// Stays false until Initialize has finished both creation steps.
    /// </summary>
    private bool mInitialized = false;
    private IGameworldController mGameworldController;
    private IGameworldCommunicationTarget mCommunicationTarget;
  }
}
