/*
 * Event that starts the spawn step in the visualization, pairing the spawn candidates with the
 * predefined commands.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    using global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

    public class InitiateSpawnVisualizationEvent
    {
        #region Public Properties

        public CharacterSpawnCandidates SpawnCandidates { get; private set; }

        public IPredefinedCommands PredefinedCommands { get; private set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Both values are stored as given and cannot be replaced afterwards because their setters
        /// are private. Null is not rejected.
        /// </summary>
        public InitiateSpawnVisualizationEvent(
            CharacterSpawnCandidates spawnCandidates, 
            IPredefinedCommands predefinedCommands)
        {
            this.SpawnCandidates = spawnCandidates;
            this.PredefinedCommands = predefinedCommands;
        }

        #endregion
    }
}
