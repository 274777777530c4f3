namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// Tells visual feedback which game step caused an aether change.
    /// </summary>
    public enum AetherContext
    {
        None,
        TurnStart,
        ExecuteSkill,
        SourceCoreGainAether,
        TargetCoreGainAether,
        SkillCoreAetherGain
    }
}
