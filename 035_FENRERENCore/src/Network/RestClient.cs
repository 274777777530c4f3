/*
 * Exposes HttpAsyncClient's four request methods as coroutines and defines HttpResponse, the
 * record each request hands to its callback. Each method re-yields the inner enumerator step by
 * step, so the caller sees the same per-frame waits. When the inner send defers to a new coroutine
 * for a token or a 401 retry, the wrapped enumerator ends early. The callback is then invoked
 * later from that other coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENREREN.Lib.MiniJSON;
using FENREREN.Core.Utils;

namespace FENREREN.Core.Network
{
	/*
	 * Rest Client to allow HTTP request for Unity platform.
	 * PreRequisites:
	 * 1) The 'FENREREN.Lib.MiniJSON' ready to use.
	 */
	internal class RestClient
	{
		/// <summary>
		/// One client per RestClient; the constructor used decides whether requests carry and
		/// refresh an access token.
		/// </summary>
		internal HttpAsyncClient httpClient;

		public RestClient(string baseUrl)
		{
			httpClient = new HttpAsyncClient(baseUrl);
		}  
		
		internal RestClient(string baseUrl, ITokenProvider tokenProvider)
		{
			httpClient = new HttpAsyncClient(baseUrl, tokenProvider);	
		}

		public IEnumerator getMethod(string path, ContentType contentType, Dictionary<string, string> header, 
			Dictionary<string, object> requestParams, HttpEventHandler eventHandler)
		{
			IEnumerator enumeratorGet = httpClient.getMethod(path, contentType, header, requestParams, eventHandler);
			// Each MoveNext advances the inner request by one frame; Current is null while
			// waiting.
			while (enumeratorGet.MoveNext())
			{
				yield return enumeratorGet.Current;
			} 
		}

		public IEnumerator postMethod(string path, ContentType contentType, Dictionary<string, string> header,
			Dictionary<string, object> requestParams, HttpEventHandler eventHandler)
		{
			IEnumerator enumeratorPost = httpClient.postMethod(path, contentType, header, requestParams, eventHandler);
			while (enumeratorPost.MoveNext())
			{
				yield return enumeratorPost.Current;
			}
		}

		public IEnumerator putMethod(string path, ContentType contentType, Dictionary<string, string> header,
			Dictionary<string, object> requestParams, HttpEventHandler eventHandler)
		{
			IEnumerator enumeratorPut = httpClient.putMethod(path, contentType, header, requestParams, eventHandler);
			while (enumeratorPut.MoveNext())
			{
				yield return enumeratorPut.Current;
			}
		}

		public IEnumerator deleteMethod(string path, ContentType contentType, Dictionary<string, string> header, 
			Dictionary<string, object> requestParams, HttpEventHandler eventHandler)
		{
			IEnumerator enumeratorDelete = httpClient.deleteMethod(path, contentType, header, requestParams, eventHandler);
			while (enumeratorDelete.MoveNext())
			{
				yield return enumeratorDelete.Current;
			}
		}
	}

	internal class HttpResponse
	{
		public HttpResponse ()
		{
		}
		/// <summary>
		/// Stays 0 when no HTTP response was read, such as on a request exception or a failed token
		/// generation.
		/// </summary>
		public int Status 
		{ 
			get;
			set;
		}
		public string Path 
		{ 
			get;
			set;
		}
		public string Text 
		{ 
			get;
			set;
		}
		public string Method 
		{ 
			get;
			set;
		}
		public string Exception 
		{ 
			get;
			set;
		}
		public string Content_type
		{
			get;
			set;
		}
	}
}
