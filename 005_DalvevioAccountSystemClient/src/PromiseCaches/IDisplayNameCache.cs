#region

using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client.PromiseCaches {
	/// <summary>
	/// Interface IDisplayNameCache - caches display names, preferring to overwrite rather than return promises if possible.
	/// We generally want display names to be up to date, so if we get back new ones, we overwrite what we have. 
	/// </summary>
	public interface IDisplayNameCache {
		/// <summary>
		/// Per the summary, fresher names overwrite cached ones rather than being held back behind
		/// an older promise.
		/// </summary>
		IPromise<string> GetDisplayName( Guid identityHash );

		/// <summary>
		/// Fetches many names at once; the result type is DisplayNameCacheResult.
		/// </summary>
		IPromise<DisplayNameCacheResult> CacheMultipleDisplayNames( IEnumerable<Guid> identityHashes );

		/// <summary>
		/// Sets the cached name for this identity directly.
		/// </summary>
		void SetCacheValue( Guid identityHash, string name );
	}
}
