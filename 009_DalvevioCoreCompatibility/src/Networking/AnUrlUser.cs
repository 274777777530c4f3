/*
 * Base class for types that build request URIs by appending sub-paths to a fixed base URL.
 */
using System;

namespace Dalvevio.Core.Compatibility.Networking
{
    public abstract class AnUrlUser
    {
        private const string SEPARATOR = "/";

        private readonly string mBaseUrl;

        protected AnUrlUser(string baseUrl)
        {
            mBaseUrl = baseUrl;
        }

        protected Uri MakeFullUrl(string subUrl)
        {
            string resultUrl = AppendToUrlString(mBaseUrl, subUrl);
            // new Uri(string) throws UriFormatException unless the joined string is a valid
            // absolute URI.
            return new Uri(resultUrl);
        }


        protected static string AppendToUrlString(string url, string subUrl)
        {
            if (string.IsNullOrEmpty(subUrl))
            {
                return url;
            }
            if (!url.EndsWith(SEPARATOR) && !subUrl.StartsWith(SEPARATOR))
            {
                url += SEPARATOR;
            }
            if (url.EndsWith(SEPARATOR) && subUrl.StartsWith(SEPARATOR))
            {
                url = url.Substring(0, url.Length - 1);
            }
            url += subUrl;
            return url;
        }
    }
}
