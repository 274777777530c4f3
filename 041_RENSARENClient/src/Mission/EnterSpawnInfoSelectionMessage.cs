using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// The spawn selection was entered with the candidates to choose from and the one selected first.
    /// </summary>
    public class EnterSpawnInfoSelectionMessage
    {
        public EnterSpawnInfoSelectionMessage(CharacterSpawnCandidates spawnCandidates, SpawnCandidateInfo selectedCandidate)
        {
            SpawnCandidates = spawnCandidates;
            SelectedCandidate = selectedCandidate;
        }

        public CharacterSpawnCandidates SpawnCandidates { get; private set; }

        public SpawnCandidateInfo SelectedCandidate { get; private set; }
    }
}
