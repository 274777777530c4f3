/*
 * CouchDbInfoStorage posts debug records as JSON to a document store. Each call to Store wraps the
 * content in an InfoEntry with the device name and a UTC timestamp. It posts the entry under the
 * target address joined with the info type, and logs whether the request succeeded. Response holds
 * the fields read back from the reply.
 */
using System;
using System.Globalization;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.Debugging
{
    public class CouchDbInfoStorage : IInfoStorage
    {
        private readonly string mTarget;
        private readonly IWebClient mWebclient;

        /// <summary>
        /// The same JsonFx serializer writes the request body and reads the reply, so both use
        /// these writer settings.
        /// </summary>
        private readonly JsonFxSerializer mJsonFxSerializer = new JsonFxSerializer(false) {WriterSettings = new JsonWriterSettings {TypeHintName = string.Empty}};

        public CouchDbInfoStorage(string target, IWebClient webclient)
        {
            mTarget = target;
            mWebclient = webclient;
        }

        public void Store<T>(string infoType, T content) where T : class
        {
            // new Uri throws UriFormatException when the target is not an absolute URI. The info
            // type is joined as a path segment below it.
            var uri = new Uri(mTarget).Combine(string.Format("/{0}", infoType));
            Logger.Info("CouchDbInfoStorage.Store<{0}>({1}, {2}): Do {3}", typeof(T).Name, infoType, content, uri.AbsoluteUri);
            var info = new InfoEntry
            {
                Device = SystemInfo.deviceName,
                Timestamp = DateTime.Now.ToUniversalTime().ToString(CultureInfo.InvariantCulture),
                Content = content
            };

            // The post is asynchronous, so Store returns before the result is known. Both success
            // and error are only logged, at info level.
            mWebclient.Post<Response>(uri.AbsoluteUri, builder => builder.RequestSerializer(mJsonFxSerializer).ResponseDeserializer(mJsonFxSerializer).Body(info))
                .Then(p => Logger.Info("CouchDbInfoStorage.Store<{0}>({1}, {2}): Success {3}", typeof(T).Name, infoType, content, p.Value.Body))
                .OnError(p => Logger.Info("CouchDbInfoStorage.Store<{0}>({1}, {2}): Error {3}", typeof(T).Name, infoType, content, p.Error));
        }
    }

    /// <summary>
    /// The lower-case property names match the keys of the JSON reply, which the deserializer fills
    /// into this object.
    /// </summary>
    public class Response
    {
        public string id { get; set; }
        public bool ok { get; set; }
        public string rev { get; set; }

        public override string ToString()
        {
            return string.Format("Response(id: {0}, ok: {1}, rev: {2})", id, ok, rev);
        }
    }
}
