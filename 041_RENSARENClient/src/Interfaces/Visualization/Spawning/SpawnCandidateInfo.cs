using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Spawning
{
    /// <summary>
    /// What the spawn selection needs of one candidate: the agent template and skin to spawn, the
    /// range it may be placed in and a scripted restriction to a single cell. Fixed by the
    /// constructor.
    /// </summary>
    public class SpawnCandidateInfo
    {
        public int AgentTemplateId { get; private set; }
        public ulong AgentSkinId { get; private set; }
        public SpawnPositionRange SpawnPositionRange { get; private set; }
        public ScriptedCharacterSpawnRestriction SpawnRestriction { get; private set; }

        public SpawnCandidateInfo(int agentTemplateId, ulong agentSkinId, SpawnPositionRange spawnPositionRange, ScriptedCharacterSpawnRestriction spawnRestriction)
        {
            AgentTemplateId = agentTemplateId;
            AgentSkinId = agentSkinId;
            SpawnPositionRange = spawnPositionRange;
            SpawnRestriction = spawnRestriction;
        }
    }
}
