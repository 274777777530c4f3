using Dalvevio.Core.Compatibility;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Initializes and links the core gameworld services
    /// </summary>
    public interface IGameworldBootstrapper
    {
        /// <summary>
        /// Initializes non-static services
        /// </summary>
        /// <param name="tileEffects">All tile effects used in the gameworld.</param>
        /// <param name="gameGrid">The tile layout of the game grid</param>
        /// <param name="logContext">Data resource that gets soaked up in the logging environment</param>
        void Initialize ( IEnumerable<TileEffectDefinition> tileEffects, IGameGrid gameGrid, object logContext );

        /// <summary>
        /// Links the gameworld logic to the feedback system
        /// </summary>
        void SetGameworldFeedback( IGameworldPresentationSystem presentationSystem );

        /// <summary>
        /// Links to the services the bootstrapper wires together. They are meant to be read after
        /// Initialize has run.
        /// </summary>
        IGameworldCommunicationTarget CommunicationTarget { get; }
        IMapRepresentation MapRepresentation { get; }
        ICoreAgentPowersController CoreAgentPowersController { get; }
        IGameworldController GameworldController { get; }
        IEntitySystem EntitySystem { get; }
    }
}
