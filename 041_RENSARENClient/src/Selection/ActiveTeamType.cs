namespace RENSAREN.Client.Selection
{
    /// <summary>
    /// Describes which type of teams should be accessed.
    ///     	Battle: The current Battle Teams.
    ///     	Faction: Factions. In a Faction only takes care about Entities controlled by a
    ///     	Player, rather than script controlled Entities
    /// </summary>
    public enum ActiveTeamType
    {
        /// <summary>
        /// Battle uses the current battle teams.
        /// </summary>
        Battle,
        /// <summary>
        /// Faction covers only the entities controlled by a player, not those controlled by
        /// scripts.
        /// </summary>
        Faction
    }
}
