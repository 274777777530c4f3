/*
 * Contract for a matchmaking client: start a parameter-driven search that yields a promised
 * result, cancel it, and tune polling.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Matchmaking.Client {
    public interface IMatchmakingClient : IDisposable {
        IPromise<SearchResult> StartSearching(IEnumerable<ParameterGroup> parameterGroups);
        void CancelSearch();
        TimeSpan PollingInterval { get; set; }
    }
}
