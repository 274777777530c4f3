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
        Backup,
        /// <summary>
        /// No step is given off by the game as this: conditions on a context use it to accept every
        /// context.
        /// </summary>
        Any
    }
}
