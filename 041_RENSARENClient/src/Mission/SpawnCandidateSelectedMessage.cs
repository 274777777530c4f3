using RENSAREN.Client.Interfaces.Visualization.Spawning;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Another spawn candidate was chosen during the spawn selection.
    /// </summary>
    public class SpawnCandidateSelectedMessage
    {
        public SpawnCandidateSelectedMessage(SpawnCandidateInfo spawnCandidateInfo)
        {
            SpawnCandidateInfo = spawnCandidateInfo;
        }

        public SpawnCandidateInfo SpawnCandidateInfo { get; private set; }
    }
}
