/*
 * Sends GET, POST, PUT and DELETE requests as coroutines that poll a Request until it finishes and
 * then hand an HttpResponse to a callback. The four public methods turn a null path into an empty
 * one and pass everything to send. send builds the URL and body through requestURLFormatter and
 * requestParamsFormatter, adds headers, and waits frame by frame. When a token provider is
 * supplied, send first makes sure a token exists and resends once after a 401. Each of those steps
 * starts a fresh coroutine on FENRERENMain.Instance and ends the current one.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FENREREN.Lib.HTTP;
using FENREREN.Lib.MiniJSON;
using FENREREN.Core;
using FENREREN.Core.Utils;

namespace FENREREN.Core.Network
{
	#region Delegates

	/*
	 * Http request event handler to communicate back to RestClient
	 */
	internal delegate void HttpEventHandler (HttpResponse responseData);

	#endregion

    /// <summary>
    /// Each instance holds only the base URL and an optional token provider; cookies live in static
    /// fields shared by every instance.
    /// </summary>
    internal class HttpAsyncClient : IHttpAsyncClient
    {
        #region Constansts

        private const string METHOD_GET = "GET";
        private const string METHOD_POST = "POST";
        private const string METHOD_PUT = "PUT";
        private const string METHOD_DELETE = "DELETE";
        /// <summary>
        /// Assigned to every Request's timeout before it is sent.
        /// </summary>
        private const float HTTP_REQUEST_TIMEOUT = 10.0f;

		#endregion

		#region Member Variables

		/*
		 * Base URL
		 */
		protected string mBaseUrl;

		/// <summary>
		/// Null when the one-argument constructor is used. When set, send adds an access_token
		/// header, generates a missing token first and retries once on a 401.
		/// </summary>
		private ITokenProvider mTokenProvider;

        #endregion

        #region Public APIs

        /// <summary>
        /// Static, so one cookie set is shared by all clients; prepareCookies copies it into each
        /// new container.
        /// </summary>
        public static System.Net.CookieCollection sCookies;
        public static string sCookie;

        /*
         * Constructor to request API
         */
        internal HttpAsyncClient (string baseUrl)
        {
            // A null base URL is stored as empty, but requestURLFormatter needs an absolute URI
            // here or the Uri constructor throws.
            mBaseUrl = baseUrl != null ? baseUrl : string.Empty;
        }

		/*
		 * Constructor to service API
		 */
		internal HttpAsyncClient(string baseUrl, ITokenProvider tokenProvider): this(baseUrl)
		{
			mTokenProvider = tokenProvider;
		}

        #endregion

        /// <summary>
        /// Builds a fresh CookieContainer holding the shared sCookies; with none stored, the
        /// container is empty.
        /// </summary>
        private CookieContainer prepareCookies()
        {
            // Add cookie container
            CookieContainer c = new CookieContainer();

            if (HttpAsyncClient.sCookies != null) {
                c.Add(HttpAsyncClient.sCookies);
            }

            return c;
        }

        /// <summary>
        /// The URL always carries the combined path. Only non-GET requests get a UTF-8 body, so GET
        /// parameters can reach the server only through the query string.
        /// </summary>
        private Request prepareRequestInfo(string method, string path, ContentType contentType, Dictionary<string, object> requestParams)
        {
            string url = requestURLFormatter(method, path, contentType, requestParams);
            Request rq = new Request(method, url);

            if (method != HttpAsyncClient.METHOD_GET) {
                string formattedParams = requestParamsFormatter(contentType, requestParams);
                byte[] body = Encoding.UTF8.GetBytes(formattedParams);
                rq.bytes = body;
            }

            return rq;
        }

        /// <summary>
        /// JSON and any other unrecognized content type serialize the parameters with MiniJSON;
        /// form-encoded content reuses the query-string format, e.g. a=1&amp;b=2.
        /// </summary>
        private string requestParamsFormatter(ContentType contentType, Dictionary<string, object> requestParams) {
            string formattedParams = string.Empty;

            if (contentType == ContentType.APPLICATION_JSON) {
                formattedParams = Json.Serialize(requestParams);
            } else if (contentType == ContentType.APPLICATION_X_WWW_FORM_URLENCODED) {
                formattedParams = queryStringFormatter(requestParams);
            } else {
                formattedParams = Json.Serialize(requestParams);
            }

            return formattedParams;
        }

        private string requestURLFormatter(string method, string path, ContentType contentType, Dictionary<string, object> requestParams) {
            string url = string.Empty;
            Uri combinedPath = new Uri(new Uri(mBaseUrl), path);

            if (contentType == ContentType.APPLICATION_JSON) {
                url = JsonURLFormatter(method, combinedPath, requestParams);
            } else if (contentType == ContentType.APPLICATION_X_WWW_FORM_URLENCODED) {
                url = combinedPath.ToString();
            } else {
                url = JsonURLFormatter(method, combinedPath, requestParams);
            }

            return url;
        }

        /// <summary>
        /// Only GET appends a query string; with null or empty parameters the result ends in a bare
        /// '?'.
        /// </summary>
        private string JsonURLFormatter(string method, Uri combinedPath, Dictionary<string, object> requestParams) {
            if(method != HttpAsyncClient.METHOD_GET) {
                return combinedPath.ToString();
            }
            return combinedPath.ToString() + "?" + queryStringFormatter(requestParams);
        }

        private string queryStringFormatter(Dictionary<string, object> requestParams)
        {
            string queryString = string.Empty;
            // Null or empty parameters give an empty string.
            if (requestParams != null && requestParams.Count > 0) {
                foreach (string key in requestParams.Keys) {
                    // Keys are concatenated as given, and values are converted with ToString and
                    // URL-encoded. For example, {a:1, b:"x y"} gives "a=1&b=x%20y&".
                    queryString += key + "=" + Uri.EscapeDataString(Convert.ToString(requestParams[key])) + "&";
                }
                // Drops the trailing '&' left by the loop, so a=1&b=2& becomes a=1&b=2.
                queryString = queryString.Remove(queryString.Length-1);
            }
            return queryString;
        }
            
        // Base function that handles all network calls
        private IEnumerator send(string method, string path, Dictionary<string, string> header, ContentType contentType, 
            bool saveCookie, Dictionary<string, object> requestParams, HttpEventHandler responseHandler)
        {
            // First attempt: retried starts false, so a 401 may still trigger one refresh.
            return send(method, path, header, contentType, saveCookie, requestParams, responseHandler, false);
        }

        private IEnumerator send(string method, string path, Dictionary<string, string> header, ContentType contentType, 
            bool saveCookie, Dictionary<string, object> requestParams, HttpEventHandler responseHandler, bool retried)
        {
			// With a provider but no token yet, this asks for one and stops the coroutine. The
			// request then runs in a new coroutine on FENRERENMain.Instance, so an enumerator the
			// caller is iterating finishes before any response arrives.
			if(mTokenProvider != null && mTokenProvider.AccessToken == null)
			{
				mTokenProvider.GenerateAccessToken((token)=>{
					if(token != null)
					{
						// retried is carried through unchanged, so a token generated here doesn't
						// use up the single 401 retry.
						FENRERENMain.Instance.StartCoroutine(send(method, path, header, contentType, saveCookie, requestParams, responseHandler, retried));
					}
					else
					{
						// On token failure the handler is invoked with a response carrying
						// an exception message and no status.
						Logger.C("Auth: Unable to generate a new access token!");
						// Passing no Request makes packageResponseData fill Path and Method from
						// the arguments, leaving Status 0 and Text null.
						HttpResponse failed = packageResponseData(null, RestConfigurationUtils.GetRestConfigurationTypeString(contentType), method, path);
						failed.Exception = "Auth: Unable to generate a new access token";
						responseHandler(failed);
					}
				});
				yield break;
			}

            Request r = prepareRequestInfo(method, path, contentType, requestParams);
            r.timeout = HTTP_REQUEST_TIMEOUT;

			// Caller headers go in first, so a caller-supplied Content-Type keeps the default
			// below from being added.
			if(header != null)
			{
	            foreach (string aKey in header.Keys) {
	                r.headers.Add(aKey, header[aKey]);
	            }
			}

            if (!r.headers.Contains("Content-Type")) {
            	r.headers.Add("Content-Type", RestConfigurationUtils.GetRestConfigurationTypeString(contentType));
			}

			if(mTokenProvider != null)
			{
				// The check at the top ensures a token was present before this coroutine went on
				// to build the request.
				r.headers.Add("access_token", mTokenProvider.AccessToken);
			}

            // Send starts the request; completion is seen only by polling isDone once per frame
            // below.
            r.Send();

            // Waiting for response... yield to the main game loop until a response is retrieved
            while(!r.isDone)
            {
                yield return null;
            }

			// A 401 triggers one token refresh and a full resend. A 401 on the resend is
			// passed to the response handler.
			if(!retried && mTokenProvider != null && r.response != null && r.response.status == 401)
			{
				// The callback ignores the token value and always resends with retried true, so
				// this branch runs at most once per original call.
				mTokenProvider.GenerateAccessToken((token)=>{
					FENRERENMain.Instance.StartCoroutine(send(method, path, header, contentType, saveCookie, requestParams, responseHandler, true));
				});
				yield break;
			}

            // Process response callback
            responseHandler(packageResponseData(r, RestConfigurationUtils.GetRestConfigurationTypeString(contentType), method, path));
        }

        /// <summary>
        /// Produces one of three shapes: an exception text with Status 0 and Text null; Text and
        /// Status from the response; or, with no Request, just the relative path and method.
        /// Content_type is set in every case.
        /// </summary>
        private HttpResponse packageResponseData(Request r, string contentType, string method, string path)
        {
            HttpResponse tempResponseData = new HttpResponse();

			// Exception might occured, do not process any data
            if(r !=null)
            {
                if (r.exception != null) {
                    tempResponseData.Exception = r.exception.ToString();
                } else {
                    tempResponseData.Text = r.response.Text;
					tempResponseData.Status = r.response.status;
                }
                // Path holds the full absolute URI here, unlike the relative path used when r is
                // null.
                tempResponseData.Path = r.uri.AbsoluteUri;

                tempResponseData.Method = r.method;
            }
            else
            {
                tempResponseData.Path = path;
                tempResponseData.Method = method;
            }
            tempResponseData.Content_type = contentType;

            return tempResponseData;
        }

        #region Network Methods

        /*
        * API GET call
        * @param path Is the relative path for this call
        */
        public IEnumerator getMethod(string path, ContentType contentType, 
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler)
        {
            // A null path becomes empty, so the request targets the base URL itself.
            return send(METHOD_GET, path == null? string.Empty : path, header, contentType, false, requestParams, responseHandler);
        }

        /*
        * API POST call
        * @param path Is the relative path for this call
        */
        public IEnumerator postMethod(string path, ContentType contentType, 
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler)
        {
            // saveCookie defaults to false.
            return postMethod(path, contentType, header, false, requestParams, responseHandler);
        }

        public IEnumerator postMethod(string path, ContentType contentType, 
            Dictionary<string, string> header, bool saveCookie, Dictionary<string, object> requestParams, HttpEventHandler responseHandler)
        {
            return send(METHOD_POST, path == null? string.Empty : path, header, contentType, saveCookie, requestParams, responseHandler);
        }

        /*
        * API PUT call
        * @param path Is the relative path for this call
        */
        public IEnumerator putMethod(string path, ContentType contentType, 
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler)
        {
            return send(METHOD_PUT, path == null? string.Empty : path, header, contentType, false, requestParams, responseHandler);
        }

        /*
        * API DELETE call
        * @param path Is the relative path for this call
        */
        public IEnumerator deleteMethod(string path, ContentType contentType, 
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler)
        {
            return send(METHOD_DELETE, path == null? string.Empty : path, header, contentType, false, requestParams, responseHandler);
        }

        #endregion
    }
}
