namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// Tells visual feedback and statistics which game step caused a piece of damage.
    /// </summary>
    public enum DamageContext
    {
        None,
        SkillDamage,
        Push,
        Sqash,
        Tile,
        Hatred,
        Death,
        AoE,
        Backup
    }
}
