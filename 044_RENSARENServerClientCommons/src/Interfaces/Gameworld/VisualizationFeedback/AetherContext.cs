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
        SkillCoreAetherGain,
        /// <summary>
        /// No step is given off by the game as this: conditions on a context use it to accept every
        /// context.
        /// </summary>
        Any
    }
}
