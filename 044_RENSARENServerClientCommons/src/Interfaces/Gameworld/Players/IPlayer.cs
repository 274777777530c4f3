using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players
{
    /// <summary>
    /// This interface provides the capabilities of the IPlayerInfo interface.
    /// It is used for accessing gameworld data related to the characters and player information.
    /// </summary>
    public interface IPlayer
    {
        /// <summary>
        /// The game wide unique identifier of this player.
        /// </summary>
        ulong ID { get; }

        /// <summary>
        /// Returns the team id of this player instance
        /// </summary>
        int TeamId { get; }

        /// <summary>
        /// Allows direct access to each character data specified in this player specific settings by it's character template ID.
        /// </summary>
        ICharacter this[int templateId] { get; }

        /// <summary>
        /// Returns the core's spawn data associated with this character. If no core gets spawned, null is returned.
        /// </summary>
        ICore Core { get; }

        /// <summary>
        /// This method provides the spawn candidates for the active characters of this player.
        /// </summary>
        /// <returns>An instance of CharacterSpawnCandidates, that provides a list of all characters and their data that are available for spawning</returns>
        CharacterSpawnCandidates GetSpawnCandidates();

        /// <summary>
        /// This method provides all informations needed for spawning this character.
        /// </summary>
        /// <param name="templateID">The unique id of the character to be spawned</param>
        /// <param name="spawnPosition">The desired spawning position. This position might differ from the one provided here, because the game logic's spawn system will handle illegal cees resp. occupied places etc., resulting in another positon and view direction</param>
        /// <returns>An isntance of SpawnInfo, that contains all relevant data to spawn a character using the provided infos. When spawninfo.ErrorState == CharacterErrorState.ok, the -> spawn call can be made using this object.</returns>
        SpawnInfo GetSpawnInfo(int templateID, IntVector2D spawnPosition, ulong skinId);

        /// <summary>
        /// Adds the <see cref="Agent"/> to the player and type it out.
        /// </summary>
        /// <param name="agent">agent to spawn</param>
        void SpawnAgent(Agent agent);

        /// <summary>
        /// Removes the <see cref="Agent"/> from the player and its type.
        /// </summary>
        /// <param name="agent">agent not to spawn anymore</param>
        void DespawnAgent(Agent agent);

        /// <summary>
        /// This method provides all informations needed for spawning this character with the spawnrestriciton applied.
        /// </summary>
        /// <param name="templateID">The unique id of the character to be spawned</param>
        /// <param name="spawnRestriction">The respawn-restriction</param>
        /// <returns>An instance of CharacterSpawnCandidate, that contains all relevant data to spawn a character using the provided infos. When candidate.ErrorState == CharacterErrorState.ok, the -> spawn call can be made using this object.</returns>
        CharacterSpawnCandidate GetSpawnDetails(int templateID, ScriptedCharacterSpawnRestriction spawnRestriction);

        /// <summary>
        /// This method provides all informations needed for spawning this character.
        /// </summary>
        /// <param name="templateID">The unique id of the character to be spawned</param>
        /// <returns>An instance of CharacterSpawnCandidate, that contains all relevant data to spawn a character using the provided infos. When candidate.ErrorState == CharacterErrorState.ok, the -> spawn call can be made using this object.</returns>
        CharacterSpawnCandidate GetSpawnDetails(int templateID);

        /// <summary>
        /// Provides the data for <see cref="PlayerInfo"/>.
        /// </summary>
        IPlayerInfo PlayerInfo { get; }

        /// <summary>
        /// All avaliable Aethershells in this match.
        /// </summary>
        IEnumerable<ISkillData> Aethershells { get; }

        /// <summary>
        /// Gets all spawn candidates for a <see cref="TurnSlotContext"/> and returns them as a <see cref="CharacterSpawnCandidates"/> instance.
        /// </summary>
        /// <param name="turnSlotContext">the context data to use</param>
        /// <returns>a batch of scripted and custom candidates</returns>
        CharacterSpawnCandidates GetScriptedSpawnCandidates(ITurnSlotContext turnSlotContext);
    }

    /// <summary>
    /// This interface can be used for gameworld access to players
    /// </summary>
    public interface IPlayerCollection : IEnumerable<IPlayer>
    {  
        /// <summary>
        /// This returns the player instance for the given ID. If the provided ID is invalid, null is returned.
        /// </summary>
        IPlayer this[ulong playerId] { get; }
    }
}
