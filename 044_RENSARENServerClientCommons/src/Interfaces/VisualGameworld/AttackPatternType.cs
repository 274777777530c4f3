namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
    /// <summary>
    /// The type of an attack pattern.
    /// </summary>
    public enum AttackPatternType
    {
        /// <summary>
        /// Default value (no value).
        /// </summary>
        None,
        /// <summary>
        /// Melee attache patterns.
        /// </summary>
        Melee,
        /// <summary>
        /// Orthogonal attack patterns.
        /// </summary>
        Orthogonal,
        /// <summary>
        /// Diamond attack patterns.
        /// </summary>
        Diamond,
        /// <summary>
        /// Lane attack patterns.
        /// </summary>
        Lane,
        /// <summary>
        /// Attack patterns that hit the whole map.
        /// </summary>
        WholeMap,
        /// <summary>
        /// Attack patterns that hit the whole arena.
        /// </summary>
        WholeArena,
        /// <summary>
        /// Baseline attack patterns.
        /// </summary>
        Baseline,
        /// <summary>
        /// Ship Tile attack patterns.
        /// </summary>
        ShipTile
    }
}
