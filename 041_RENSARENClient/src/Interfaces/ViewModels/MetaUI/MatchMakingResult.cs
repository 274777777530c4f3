using System.Collections.Generic;
using System.Linq;

using Dalvevio.Matchmaking.Client;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    /// <summary>
    /// The outcome of a match request: whether a match was found and, if so, its teams. Fixed by
    /// the constructor.
    /// </summary>
    public class MatchMakingResult
    {
        public bool WasSearchSuccessful { get; private set; }

        public IEnumerable<Team> Teams { get; private set; }

        /// <summary>
        /// Takes the teams of the match the matchmaking service found; a search that found none
        /// gives no teams.
        /// </summary>
        public MatchMakingResult(SearchResult searchResult)
        {
            WasSearchSuccessful = searchResult.WasSearchSuccessful;
            Teams = searchResult.WasSearchSuccessful ? searchResult.Match.Teams : Enumerable.Empty<Team>();
        }

        /// <summary>
        /// A match already made among the given teams, such as a friendly match; it counts as
        /// found.
        /// </summary>
        public MatchMakingResult(IEnumerable<Team> teams)
        {
            WasSearchSuccessful = true;
            Teams = teams;
        }
    }
}
