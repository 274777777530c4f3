/*
 * Stands in as a matchmaking client that does nothing: a search returns a null promise instead of
 * a result, cancelling and disposing do nothing, and the polling interval is only stored.
 */
namespace RENSAREN.Client
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Promises;
    using Dalvevio.Matchmaking.Client;

    public class NullMatchmakingClient : IMatchmakingClient, IDisposable
    {
        public void Dispose()
        {
        }

        public IPromise<SearchResult> StartSearching(IEnumerable<ParameterGroup> parameterGroups)
        {
            return null;

        }
            public void CancelSearch()
        {
        }

        public TimeSpan PollingInterval { get; set; }
    }
}
