namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics
{
    /// <summary>
    /// This interface represents a champion tracker.
    /// </summary>
    public interface IChampionTracker
    {
        /// <summary>
        /// The faction of this champion tracker is the related team agent types.
        /// </summary>
        string Faction { get; }

        /// <summary>
        /// The internal name of this champion tracker is represented by the associated agent class.
        /// </summary>
        string ChampionInternalName {get;}

        /// <summary>
        /// Determines whether a team can be considered friendly with respect to this champion instance.
        /// </summary>
        /// <param name="teamId">A team id.</param>
        /// <returns>Weather the given team is friendly to the team this champion instance represents.</returns>
        bool IsFriendly(int teamId);

        /// <summary>
        /// The id of the team this champion instance represents.
        /// </summary>
        int TeamId {get;}
    }
}
