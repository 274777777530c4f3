/*
 * Public score service that forwards each query to an INetworkScoreReceiver, which by default is
 * the HTTP one. Each query builds its parameter array with a fresh ScoreParameterBuilder, adding
 * the value filter first when a score range is given. It then hands the array to the receiver's
 * GetScores together with the alias or legacy id. Per-entity lookups pass straight through to the
 * receiver. The public constructors wrap a WebClient with a status-code error handler in an
 * HttpNetworkScoreReceiver, and the internal constructor accepts any receiver.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.DataMining.Interfaces.Scores
{
    public sealed class ScoreService : IScoreService
    {
        /// <summary>
        /// Set once at construction and used by every query.
        /// </summary>
        private readonly INetworkScoreReceiver mNetworkScoreReceiver;

        /// <summary>
        /// The this(...) initializer runs before this body, so the receiver is built from url
        /// before the null check here is reached.
        /// </summary>
        public ScoreService([NotNull] Uri url)
            : this(CreateNetworkScoreReceiver(url))
        {
            if (url == null) throw new ArgumentNullException("url");
        }

        /// <summary>
        /// Lets the caller choose the request factory the WebClient is built on. This overload has
        /// no null check of its own.
        /// </summary>
        public ScoreService([NotNull]Uri uri, IWebRequestFactory webRequestFactory)
            : this(CreateNetworkScoreReceiver(uri, webRequestFactory))
        {
        }

        /// <summary>
        /// Entry point for any INetworkScoreReceiver, bypassing HTTP client setup.
        /// </summary>
        internal ScoreService(INetworkScoreReceiver networkScoreReceiver)
        {
            mNetworkScoreReceiver = networkScoreReceiver;
        }


        #region V2 Methods

        /// <summary>
        /// start and count are passed on unchanged, and their meaning is left to the server.
        /// </summary>
        public IPromise<IEnumerable<Score>> GetWindow(string scoreAlias, int start, int count)
        {
            return mNetworkScoreReceiver.GetScores(
                scoreAlias,
                new ScoreParameterBuilder().Window(start, count));
        }

        public IPromise<IEnumerable<Score>> GetWindowAround(string scoreAlias, int center, int width)
        {
            return mNetworkScoreReceiver.GetScores(
                scoreAlias,
                new ScoreParameterBuilder().WindowAroundRank(center, width));
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, string entityId, int width)
        {
            return mNetworkScoreReceiver.GetScores(
                scoreAlias,
                new ScoreParameterBuilder().WindowAroundEntity(entityId, width));
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, int scoreStart, int scoreEnd, string entityId, int width)
        {
            // The int score bounds are converted to float by ValueFilter. Calling it before
            // WindowAroundEntity puts the filter pairs ahead of the window pairs.
            var parameters = new ScoreParameterBuilder()
                .ValueFilter(scoreStart, scoreEnd)
                .WindowAroundEntity(entityId, width);
            return mNetworkScoreReceiver.GetScores(scoreAlias, parameters);
        }

        public IPromise<IEnumerable<Score>> GetWindowPage(string scoreAlias, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            // Same filter-then-terminal order as above, ending with the page bounds.
            var parameters = new ScoreParameterBuilder()
                .ValueFilter(scoreStart, scoreEnd)
                .Page(pageStart, pageEnd);
            return mNetworkScoreReceiver.GetScores(scoreAlias, parameters);
        }

        public IPromise<IEnumerable<Score>> GetScoresForEntity(string entityId, params string[] scoreAliases)
        {
            // The alias array goes to the receiver's POST call unchanged.
            return mNetworkScoreReceiver.GetScoresForEntity(entityId, scoreAliases);
        }

        #endregion

#pragma warning disable 0618
        private static HttpNetworkScoreReceiver CreateNetworkScoreReceiver(Uri url)
        {
            return CreateNetworkScoreReceiver(url, new HttpWebRequestFactory());
        }
#pragma warning restore 0618

        private static HttpNetworkScoreReceiver CreateNetworkScoreReceiver(Uri url, IWebRequestFactory webRequestFactory)
        {
            // The client gets only an error handler here. HttpNetworkScoreReceiver's constructor
            // then sets its serializers.
            var client = new WebClient(new WebClientImpl(webRequestFactory));
            client.SetDefaultContext(@with => @with.ErrorHandler(new StatusCodeErrorHandler()));
            return new HttpNetworkScoreReceiver(url, client);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindow(long scoreType, int start, int count)
        {
            // The legacy id-based methods mirror the alias-based ones but call the receiver's id
            // overloads, which use routes without v2.
            return mNetworkScoreReceiver.GetScores(
                scoreType,
                new ScoreParameterBuilder().Window(start, count));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAround(long scoreType, int center, int width)
        {
            return mNetworkScoreReceiver.GetScores(
                scoreType,
                new ScoreParameterBuilder().WindowAroundRank(center, width));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width)
        {
            return mNetworkScoreReceiver.GetScores(
                scoreType,
                new ScoreParameterBuilder().WindowAroundEntity(entityId, width));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, int scoreStart, int scoreEnd, string entityId, int width)
        {
            var parameters = new ScoreParameterBuilder()
                .ValueFilter(scoreStart, scoreEnd)
                .WindowAroundEntity(entityId, width);
            return mNetworkScoreReceiver.GetScores(scoreType, parameters);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowPage(long scoreType, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            var parameters = new ScoreParameterBuilder()
                .ValueFilter(scoreStart, scoreEnd)
                .Page(pageStart, pageEnd);
            return mNetworkScoreReceiver.GetScores(scoreType, parameters);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetScoresForAccount(string entityId, params long[] scoreIds)
        {
            // The id array goes straight to the legacy per-account POST.
            return mNetworkScoreReceiver.GetScoresForAccount(entityId, scoreIds);
        }
    }
}
