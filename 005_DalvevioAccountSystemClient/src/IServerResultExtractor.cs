#region

using System;
using System.Net;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client {
	/// <summary>
	/// Turns web responses into server results for the rest of the client.
	/// </summary>
	internal interface IServerResultExtractor {
		/// <summary>
		/// Peels the service interpretation off of an IPromise where T is a
		/// value type.  Useful when selecting a value out of that promise.
		/// </summary>
		/// <typeparam name="TResult">IPromise value type</typeparam>
		/// <typeparam name="TArg">service interpretation type</typeparam>
		/// <param name="webPromise">the IPromise.</param>
		/// <param name="selector">result selector.</param>
		/// <returns>
		/// IPromise&lt;PeelServiceInterpretation&gt;{TResult}
		/// </returns>
		IPromise<TResult> Peel<TResult, TArg>( IPromise<WebResponse<TArg>> webPromise, Func<TArg, TResult> selector )
														where TArg : class, IServerResult;
		/// <summary>
		/// Peels the service interpretation off of an IPromise where T is a
		/// reference type.
		/// </summary>
		/// <typeparam name="T">IPromise reference type and IServiceInterpretation type</typeparam>
		/// <param name="webPromise">the IPromise.</param>
		/// <returns>
		/// IPromise&lt;ServiceInterpretation&gt;{T}
		/// </returns>
		IPromise<T> Peel<T>( IPromise<WebResponse<T>> webPromise )
														where T : class, IServerResult;
	}
}
