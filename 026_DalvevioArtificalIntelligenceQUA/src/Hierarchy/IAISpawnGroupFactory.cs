namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    /// <summary>
    /// Factory to create an IAISpawnGroup
    /// </summary>
    public interface IAISpawnGroupFactory
    {
        /// <summary>
        /// Create a squad to a team
        /// </summary>
        /// <param name="team">Team to create into</param>
        /// <returns>New AI Squad</returns>
        IAISpawnGroup Create(int team, string spawnManagerTag);
    }
}
