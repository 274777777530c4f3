/*
 * Runs a matchmaking search against an HTTP service: a Search/Start call, then repeated
 * Search/GetResult polls until a final status, then Search/Stop. Each search is a promise held in
 * mCurrentSearch. Every asynchronous callback captures the promise it was started for and does
 * nothing once that promise is no longer current, so a newer search or a cancel silences older
 * responses. A stop call is sent at construction and after each finished or cancelled search, and
 * a new search waits for the pending stop to settle before sending its start. Poll delays sleep on
 * a thread-pool thread and then re-enter through the synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Matchmaking.Client.DataTransferObjects;
using JsonFx.Json;


namespace Dalvevio.Matchmaking.Client {
    public sealed class MatchmakingClient : IMatchmakingClient {
        readonly Uri mBaseUri;
        readonly IWebClient mWebClient;
        readonly ILogger mLogger;
        readonly ISynchronizationContext mSynchronizationContext;
        readonly string mPlayerId;
        readonly string mGameName;
        /// <summary>
        /// Promise of the search in progress; null before the first search and after CancelSearch.
        /// </summary>
        Promise<SearchResult> mCurrentSearch;
        readonly JsonFxSerializer mJsonFxSerializer;
        public TimeSpan PollingInterval { get; set; }
        PollResultResponse mLastResultModel;
        /// <summary>
        /// Most recent stop call. It is assigned in the constructor, so it is never null when
        /// StartSearching reads it.
        /// </summary>
        IPromise<WebResponse<string>> mStopPromise;

        /// <summary>
        /// Deferred start of the latest search requested while a stop call was pending; a later
        /// request overwrites it.
        /// </summary>
        Action mSearchWaitingToStart;

        public static MatchmakingClient WithUniWebClient(MatchmakingClientConfig config, ILogger logger, ISynchronizationContext synchronizationContext) {
            var webClient = new WebClient(new WebClientImpl(new UnityWeb.UniWebRequestFactory { Timeout = config.Timeout }));
            return new MatchmakingClient(config, webClient, logger, synchronizationContext);
        }
        public MatchmakingClient(MatchmakingClientConfig config, IWebClient webClient, ILogger logger, ISynchronizationContext synchronizationContext) {
            mBaseUri = config.BaseUri;
            mPlayerId = config.PlayerId;
            mGameName = config.GameName;
            mWebClient = webClient;
            mLogger = logger;
            mSynchronizationContext = synchronizationContext;
            mJsonFxSerializer = new JsonFxSerializer(false) {
                WriterSettings = {
                    TypeHintName = string.Empty
                }
            };
            // Default context for every call: JSON request bodies, raw string responses, and
            // MatchmakingErrorHandler turning non-200 responses into errors. The GetResult poll
            // overrides the deserializer to parse the body.
            mWebClient.SetDefaultContext(with => {
                with.RequestSerializer(mJsonFxSerializer);
                with.ResponseDeserializer(new IdentitySerializer<string>());
                with.ErrorHandler(new MatchmakingErrorHandler());
            });
            // Clears any search the service still holds for this player and game, and gives
            // mStopPromise its first value.
            SendStopSearchCall();
            PollingInterval = TimeSpan.FromSeconds(0.2);
        }
        string BuildUri(string relativeUri) {
            return Core.Compatibility.Networking.UriExtensions.Combine(mBaseUri, relativeUri).ToString();
        }
        
        public IPromise<SearchResult> StartSearching(IEnumerable<ParameterGroup> parameterGroups) {
            // Settles a previous search still running as aborted, then replaces its promise.
            if (mCurrentSearch != null && !mCurrentSearch.HasFinished) {
                mCurrentSearch.Set(SearchResult.Aborted);
            }
            mCurrentSearch = new Promise<SearchResult>();
            // While a stop call is in flight, the start is deferred and run by
            // DispatchWaitingSearch once the stop succeeds or fails, so the service sees stop
            // before start.
            if (!mStopPromise.HasFinished) {
                mSearchWaitingToStart = () => DoStartSearch(parameterGroups);
            }
            else {
                DoStartSearch(parameterGroups);
            }
            return mCurrentSearch;
        }

        void DoStartSearch(IEnumerable<ParameterGroup> parameterGroups) {
            // Captured so callbacks can tell whether this search has since been replaced or
            // cancelled.
            var search = mCurrentSearch;
            var startSearchPromise = SendStartSearchCall(parameterGroups);

            startSearchPromise
                .Then(_ => {
                    if (search == mCurrentSearch) StartPollingForFoundMatch();
                })
                .OnError(startSearchWebPromise => { if (search == mCurrentSearch) search.Set(startSearchWebPromise.Error); });
        }

        void StartPollingForFoundMatch() {
            mLastResultModel = null;
            PollForFoundMatch();
        }

        void PollForFoundMatch() {
            // Ends the poll loop once the search has a result, was aborted, or was cancelled.
            if (mCurrentSearch == null || mCurrentSearch.HasFinished) return;
            var gameAndPlayerIdentifier = new {
                PlayerId = mPlayerId,
                GameName = mGameName
            };
            var search = mCurrentSearch;
            var promise = mWebClient.Post<PollResultResponse>(BuildUri("Search/GetResult"), x => x.Body(gameAndPlayerIdentifier).ResponseDeserializer(mJsonFxSerializer));
            promise
                .Then(p => {
                    if (search != mCurrentSearch) return;
                    ProcessPollResponse(p.Value.Body);
                })
                .OnError(p => { if (search == mCurrentSearch) search.Set(p.Error); });
        }
        void ProcessPollResponse(PollResultResponse result) {
            LogResultIfChanged(result);
            // A final status settles the promise, successful only for Matched, and then tells the
            // service to stop. That stop does not abort the search because it has already
            // finished.
            if (IsFinal(result)) {
                mCurrentSearch.Set(SearchResult.FromPollResultModel(result));
                SendStopSearchCall();
            }
            else {
                QueueNextPoll();
            }
        }
        void QueueNextPoll() {
            var search = mCurrentSearch;
            // Sleeping happens off the caller's thread. The next poll is posted back through the
            // synchronization context so client state is only touched there, and it is skipped if
            // the search changed during the sleep.
            ThreadPool.QueueUserWorkItem(_ => {
                Thread.Sleep(PollingInterval);
                mSynchronizationContext.Post(() => { if (search == mCurrentSearch) PollForFoundMatch(); });
            });
        }
        void LogResultIfChanged(PollResultResponse getResultModel) {
            // Logs only the first response and status changes, so a long InProcessing wait logs
            // once.
            if (mLastResultModel == null || (mLastResultModel.StatusCode != getResultModel.StatusCode)) {
                mLogger.Debug("Received GetResult response: {0}", getResultModel.Status);
            }
            mLastResultModel = getResultModel;
        }

        void SendStopSearchCall() {
            var body = new {
                PlayerId = mPlayerId,
                GameName = mGameName
            };
            mStopPromise = mWebClient.Post<string>(BuildUri("Search/Stop"), x => x.Body(body));
            mStopPromise.Then(p => {
                mLogger.Debug("Stopped search: {0}", p.Value.Body);
                DispatchWaitingSearch();
            });
            mStopPromise.OnError(p => { HandleStopSearchError(p.Error); });
            // Any search still running when a stop is sent is settled as aborted.
            if (mCurrentSearch != null && !mCurrentSearch.HasFinished) {
                mCurrentSearch.Set(SearchResult.Aborted);
            }
        }

        void HandleStopSearchError(Exception exception) {
            var clientException = exception as MatchmakingClientException;
            // A first error of RequestIsNotFound is not logged; any other failure logs a warning.
            // The waiting search is dispatched either way, so a failed stop never blocks the next
            // start.
            if (clientException == null ||
                clientException.MatchmakingServiceException == null ||
                clientException.MatchmakingServiceException.Errors[0].ErrorCode != Matchmaking.Common.Enums.ErrorCodes.RequestIsNotFound) {
                mLogger.Warning("Stop search yielded error: {0}", exception.Message);
            }
            DispatchWaitingSearch();
        }

        void DispatchWaitingSearch() {
            // Runs the deferred start at most once, clearing the field after the call.
            if (mSearchWaitingToStart != null) {
                mSearchWaitingToStart();
                mSearchWaitingToStart = null;
            }
        }

        static bool IsFinal(PollResultResponse resultResponse) {
            return (resultResponse != null && resultResponse.StatusCode.IsFinal());
        }

        IPromise<WebResponse<string>> SendStartSearchCall(IEnumerable<ParameterGroup> parameterGroups) {
            var body = new {
                PlayerId = mPlayerId,
                GameName = mGameName,
                SearchParameters = parameterGroups
            };
            // This serializer only renders the logged request body; the request itself goes
            // through the default context's serializer.
            var serializer = new JsonFxSerializer(true) {
                WriterSettings = {
                    TypeHintName = string.Empty
                }
            };
            mLogger.Debug("Sending /Search/Start with \n{0}", serializer.Serialize(body)); //$NON-NLS-1$
            var startSearchPromise = mWebClient.Post<string>(BuildUri("Search/Start"), with => with.Body(body)); //$NON-NLS-1$
            return startSearchPromise;

        }
        /// <summary>
        /// Drops any deferred start, sends stop (which aborts a running search), then clears the
        /// current search so late callbacks are ignored.
        /// </summary>
        public void CancelSearch() {
            mSearchWaitingToStart = null;
            SendStopSearchCall();
            mCurrentSearch = null;
        }

        public void Dispose() {
            // Sends a stop whenever mCurrentSearch is set, which includes a search that already
            // finished, but not after CancelSearch.
            if (mCurrentSearch != null) {
                CancelSearch();
            }
        }
    }
}
