/*
 * Data shapes read from the matchmaking service's JSON: a poll result, and the error envelope with
 * its list of per-parameter errors. SearchStatus comes with an extension that decides whether
 * polling can stop. IsFinal first rejects any status outside the supported set with
 * NotSupportedException, then tests membership in the final set. As a result, Matched and NotFound
 * return true, InProcessing and PostProcessing return false, and every other status throws.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Matchmaking.Client.DataTransferObjects {
    public class PollResultResponse {
        public SearchStatus StatusCode { get; set; }
        public string Status { get; set; }
        public Parameter[] MatchParameters { get; set; }
        public string[][] TeamPlayerIds { get; set; }
        public string MatchIdentifier { get; set; }
    }


    public class MatchmakingError {
        public string ParameterName { get; set; }
        public Common.Enums.ErrorCodes ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    
    public class MatchmakingServiceException {
        public string TypeName { get; set; }
        public MatchmakingError[] Errors { get; set; }
    }


    public enum SearchStatus {
        InProcessing = 1,
        WaitingForApproval = 2,
        Matched = 3,
        Archived = 4,
        NotFound = 6,
        PostProcessing = 7,
        ApproveIsRequired = 8,
        Approved = 9,
        Rejected = 10
    }

    
    public static class SearchStatusExtensions {
        /// <summary>
        /// Statuses that end a search. Only Matched and NotFound reach this test through IsFinal,
        /// because CheckSupport throws for the others first.
        /// </summary>
        static IEnumerable<SearchStatus> Final {
            get {
                yield return SearchStatus.Matched;
                yield return SearchStatus.Archived;
                yield return SearchStatus.NotFound;
                yield return SearchStatus.Approved;
                yield return SearchStatus.Rejected;
            }
        }
        static IEnumerable<SearchStatus> Supported {
            get {
                yield return SearchStatus.InProcessing;
                yield return SearchStatus.Matched;
                yield return SearchStatus.NotFound;
                yield return SearchStatus.PostProcessing;
            }
        }

        public static bool IsFinal(this SearchStatus self) {
            CheckSupport(self);
            return AoTLinqExtension.ContainsAotCompatible(Final, self);
        }

        /// <summary>
        /// Throws for WaitingForApproval, Archived, ApproveIsRequired, Approved and Rejected, and
        /// the message names the status.
        /// </summary>
        static void CheckSupport(SearchStatus self) {
            if (!AoTLinqExtension.ContainsAotCompatible(Supported, self)) throw new NotSupportedException(string.Format("Match status {0} is not supported in this version.", self));
        }
    }
}
