/*
 * Sends score queries over HTTP through an IWebClient and returns the results as promises. Each
 * window method packs its arguments into a flat array of alternating names and values. It passes
 * that array to GetScores, which builds the URL from the base address and the alias or id and
 * sends a GET with the array as the body. The constructor gives the client defaults: URL-parameter
 * request bodies, JSON response bodies and status-code error handling. Per-entity lookups instead
 * POST a list of aliases or ids, switching the request serializer to JSON for that call only. Each
 * response is forwarded into a new promise through ProcessScoreResponse.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.DataMining.Interfaces.Scores
{
    internal sealed class HttpNetworkScoreReceiver : INetworkScoreReceiver
    {
        /// <summary>
        /// Base address. Every request path below is combined onto it.
        /// </summary>
        private readonly Uri mUrl;
        private readonly IWebClient mWeb;

        public HttpNetworkScoreReceiver(Uri url, IWebClient web)
        {
            mUrl = url;
            mWeb = web;
            // Sets the default context on the client passed in, after ScoreService has already
            // given it an error handler. The settings apply to the requests built below unless a
            // request overrides them.
            mWeb.SetDefaultContext(x =>
            {
                // The request body is an object array of name/value pairs, and this formatter
                // writes it out as URL parameters.
                x.RequestSerializer(new UrlParameterFormatter());
                x.ResponseDeserializer(new JsonFxSerializer());
                x.ErrorHandler(new StatusCodeErrorHandler());
            });
        }

        public IPromise<IEnumerable<Score>> GetWindow(string scoreAlias, int start, int count)
        {
            // Names sit at even indices and their values directly after them. Breaking that order
            // would pair names with the wrong values.
            var requestParameters = new object[]{
                    "Start", start,
                    "Count", count};
            return GetScores(scoreAlias, requestParameters);
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundRank(string scoreAlias, int center, int width)
        {
            var requestParameters = new object[]{
                    "Center", center,
                    "Width", width};
            return GetScores(scoreAlias, requestParameters);
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, string entityId, int width)
        {
            var requestParameters = new object[]{
                    "EntityId", entityId,
                    "Width", width};
            return GetScores(scoreAlias, requestParameters);
        }

        public IPromise<IEnumerable<Score>> GetScoreWindowPage(string scoreAlias, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            // ValueFilterStart and ValueFilterEnd limit results to a range of score values, and
            // PageStart and PageEnd pick the page within that range.
            var requestParameters = new object[]{
                    "ValueFilterStart", scoreStart,
                    "ValueFilterEnd", scoreEnd,
                    "PageStart", pageStart,
                    "PageEnd", pageEnd};
            return GetScores(scoreAlias, requestParameters);
        }

        /// <summary>
        /// Public so that ScoreService can pass in arrays made by ScoreParameterBuilder. The window
        /// methods above reach the same endpoint.
        /// </summary>
        public IPromise<IEnumerable<Score>> GetScores(string scoreAlias, params object[] requestParameters)
        {
            // Builds the path Api/v2/Scores/{alias} under the base address.
            var url = UrlFormatter.Combine(mUrl, "Api", "v2", "Scores", scoreAlias);
            return mWeb.Get<IEnumerable<Score>>(url,
                    x => x.Body(requestParameters))
                .ForwardTo(new Promise<IEnumerable<Score>>(),
                    ProcessScoreResponse);
        }

        /// <summary>
        /// Posts the alias list as a JSON body to Api/v2/Accounts/{entityId}/Scores. The alias
        /// array is sent unchanged.
        /// </summary>
        public IPromise<IEnumerable<Score>> GetScoresForEntity(string entityId, string[] scoreAliases)
        {
            var url = UrlFormatter.Combine(mUrl, "Api", "v2", "Accounts", entityId, "Scores");
            return mWeb.Post<IEnumerable<Score>>(url,
                    x => x.RequestSerializer(new JsonFxSerializer()).Body(scoreAliases))
                .ForwardTo(new Promise<IEnumerable<Score>>(),
                    ProcessScoreResponse);
        }

        /// <summary>
        /// Hands back the deserialized body untouched. Status handling is left to the error handler
        /// set on the client.
        /// </summary>
        private IEnumerable<Score> ProcessScoreResponse(WebResponse<IEnumerable<Score>> webResponse)
        {
            return webResponse.Body;
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindow(long scoreType, int start, int count)
        {
            var requestParameters = new object[]{
                    "Start", start,
                    "Count", count};
            return GetScores(scoreType, requestParameters);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundRank(long scoreType, int center, int width)
        {
            var requestParameters = new object[]{
                    "Center", center,
                    "Width", width};
            return GetScores(scoreType, requestParameters);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width)
        {
            var requestParameters = new object[]{
                    "EntityId", entityId,
                    "Width", width};
            return GetScores(scoreType, requestParameters);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetScoreWindowPage(long scoreType, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            var requestParameters = new object[]{
                    "ValueFilterStart", scoreStart,
                    "ValueFilterEnd", scoreEnd,
                    "PageStart", pageStart,
                    "PageEnd", pageEnd};
            return GetScores(scoreType, requestParameters);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetScores(long scoreType, params object[] requestParameters)
        {
            // The legacy route has no v2 segment and puts the numeric score type in the path.
            var url = UrlFormatter.Combine(mUrl, "Api", "Scores", scoreType);
            return mWeb.Get<IEnumerable<Score>>(url,
                    x => x.Body(requestParameters))
                .ForwardTo(new Promise<IEnumerable<Score>>(),
                    ProcessScoreResponse);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetScoresForAccount(string entityId, long[] scoreIds)
        {
            // The legacy per-account route posts the id array as JSON to
            // Api/Accounts/{entityId}/GetScores.
            var url = UrlFormatter.Combine(mUrl, "Api", "Accounts", entityId, "GetScores");
            return mWeb.Post<IEnumerable<Score>>(url,
                    x => x.RequestSerializer(new JsonFxSerializer()).Body(scoreIds))
                .ForwardTo(new Promise<IEnumerable<Score>>(),
                    ProcessScoreResponse);
        }
    }
}
