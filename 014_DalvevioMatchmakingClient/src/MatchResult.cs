/*
 * Result types for a found match: its parameters, the teams as lists of player ids, and a match
 * identifier.
 */
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Client {
    public class MatchResult {
        public IEnumerable<Parameter> Parameters { get; set; }
        public IEnumerable<Team> Teams { get; set; }
        public string MatchIdentifier { get; set; }
    }

    public class Team {
        public IEnumerable<string> PlayerIds { get; set; }
    }
}
