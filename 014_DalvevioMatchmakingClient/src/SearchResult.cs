/*
 * Outcome of a search, built only through the two factories because the constructor is private.
 */
using System.Linq;
using Dalvevio.Matchmaking.Client.DataTransferObjects;

namespace Dalvevio.Matchmaking.Client {
    public class SearchResult {
        public bool WasSearchSuccessful { get; set; }
        public MatchResult Match { get; set; }

        SearchResult() {
        }

        public static SearchResult FromPollResultModel(PollResultResponse resultModel) {
            if (resultModel == null) {
                return new SearchResult { WasSearchSuccessful = false };
            }
            // Only Matched is successful with a Match; NotFound and a null response give an
            // unsuccessful result with no Match.
            SearchStatus statusCode = resultModel.StatusCode;
            bool matched = statusCode == SearchStatus.Matched;
            return new SearchResult {
                WasSearchSuccessful = matched,
                Match = matched ? new MatchResult {
                    Parameters = resultModel.MatchParameters.Select(p => new Parameter { ParameterName = p.ParameterName, Value = p.Value }),
                    Teams = resultModel.TeamPlayerIds.Select(t => new Team { PlayerIds = t }),
                    MatchIdentifier = resultModel.MatchIdentifier
                } : null
            };
        }

        public static SearchResult Aborted {
            // Returns a fresh instance on each access.
            get { return new SearchResult { WasSearchSuccessful = false }; }
        }
    }
}
