/*
 * Reads and updates achievements over HTTP, building each endpoint from the base URL, fixed path
 * segments and the id. The constructor sets the web client's default request serializer, response
 * deserializer and status-code error handler, and the GET calls rely on those defaults. The POST
 * calls replace the request serializer with a JSON one. Both SetFlag overloads pass their result
 * through the server message extractor and map it to Nothing.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class HttpAchievementReceiver : IAchievementReceiver
    {
        public HttpAchievementReceiver(Uri url, IWebClient web, IServerMessageExtractor serverMessageExtractor)
        {
            mUrl = url;
            mWeb = web;
            mServerMessageExtractor = serverMessageExtractor;
            var urlSerializer = new UrlSerializer();
            mJsonFxSerializer = new JsonFxSerializer(false);
            // With these defaults, GET bodies such as the modifiedSince DTO are encoded by the URL
            // serializer, and responses are decoded as JSON unless a call overrides them.
            web.SetDefaultContext(x => x.RequestSerializer(urlSerializer).ResponseDeserializer(mJsonFxSerializer).ErrorHandler(new StatusCodeErrorHandler()));
        }

        public IPromise<IEnumerable<Achievement>> GetAccountAchievements(string accountId, DateTime modifiedSince)
        {
            var uri = UrlFormatter.Combine(mUrl, "Api", "Accounts", accountId, "Achievements");
            // modifiedSince travels in the request body, wrapped in a DTO by
            // GetRequestBodyFromTimeStamp.
            return mWeb.Get<IEnumerable<Achievement>>(uri, x => x.Body(GetRequestBodyFromTimeStamp(modifiedSince))).PeelWebResponse();
        }

        public IPromise<IEnumerable<Achievement>> GetCharacterAchievements(string characterId, DateTime modifiedSince)
        {
            var uri = UrlFormatter.Combine(mUrl, "Api", "Characters", characterId, "Achievements");
            return mWeb.Get<IEnumerable<Achievement>>(uri, x => x.Body(GetRequestBodyFromTimeStamp(modifiedSince))).PeelWebResponse();
        }

        public IPromise<IEnumerable<Achievement>> GetAllAchievements(DateTime modifiedSince)
        {
            var uri = UrlFormatter.Combine(mUrl, "Api", "Achievements", "All");
            return mWeb.Get<IEnumerable<Achievement>>(uri, x => x.Body(GetRequestBodyFromTimeStamp(modifiedSince))).PeelWebResponse();
        }

        public IPromise<IEnumerable<Achievement>> GetAchievementsForEntity(string accountId, string[] achievementAliases)
        {
            // This uses the v2 route with the alias array sent as a JSON POST body; the obsolete
            // id-based overload POSTs to the non-v2 account path instead.
            var uri = UrlFormatter.Combine(mUrl, "Api", "v2", "Accounts", accountId, "Achievements");
            // A new JSON serializer is created for each call here, while SetFlag reuses the shared
            // field; both are constructed with the same argument.
            return mWeb.Post<IEnumerable<Achievement>>(uri, x => x.RequestSerializer(new JsonFxSerializer(false)).Body(achievementAliases)).PeelWebResponse();
        }

        public IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag)
        {
            var uri = UrlFormatter.Combine(mUrl, "Api", "v2", "Editor", "Achievements", "SetFlag");
            // The anonymous object's property names become the JSON field names, so renaming
            // entityId, alias or flag changes what the server receives.
            return mServerMessageExtractor.PeelWebResponseWithMessage(mWeb.Post<ServerResult>(uri, x => x.Body(new { entityId, alias = achievementAlias, flag }).RequestSerializer(mJsonFxSerializer)), t => new Nothing());
        }

        private static object GetRequestBodyFromTimeStamp(DateTime modifiedSince)
        {
            return new AchievementModifiedSinceRequestDto(modifiedSince);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string accountId, long[] achievementIds)
        {
            // This is the same URL as GetAccountAchievements; only the HTTP method and the id
            // array in the body tell the two requests apart.
            var uri = UrlFormatter.Combine(mUrl, "Api", "Accounts", accountId, "Achievements");
            return mWeb.Post<IEnumerable<Achievement>>(uri, x => x.RequestSerializer(new JsonFxSerializer(false)).Body(achievementIds)).PeelWebResponse();
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag)
        {
            var uri = UrlFormatter.Combine(mUrl, "Api", "Editor", "Achievements", "SetFlag");
            // This route is the non-v2 one, and the body carries achievementType where the alias
            // overload sends alias.
            return mServerMessageExtractor.PeelWebResponseWithMessage(mWeb.Post<ServerResult>(uri, x => x.Body(new { entityId, achievementType, flag }).RequestSerializer(mJsonFxSerializer)), t => new Nothing());
        }

        private readonly Uri mUrl;
        private readonly IWebClient mWeb;
        private readonly IServerMessageExtractor mServerMessageExtractor;
        /// <summary>
        /// This shared instance is the default response deserializer and the request serializer for
        /// both SetFlag overloads.
        /// </summary>
        private readonly JsonFxSerializer mJsonFxSerializer;
    }
}
