using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Spawning
{
    /// <summary>
    /// Turns the server's spawn candidate into the client's spawn info.
    /// </summary>
    public static class CharacterSpawnCandidateExtensions
    {
        /// <summary>
        /// The template id is the character data's id; the range takes the candidate's start
        /// positions, movement range and alternative spawn area as they are.
        /// </summary>
        public static SpawnCandidateInfo ToSpawnCandidateInfo(this CharacterSpawnCandidate spawnCandidate)
        {
            var spawnPositionRange = new SpawnPositionRange(spawnCandidate.StartPositions, spawnCandidate.MovementRange, spawnCandidate.AlternativeSpawnArea);
            return new SpawnCandidateInfo((int)spawnCandidate.CharacterData.Id, spawnCandidate.SkinData.Id, spawnPositionRange, spawnCandidate.SpawnRestriction);
        }
    }
}
