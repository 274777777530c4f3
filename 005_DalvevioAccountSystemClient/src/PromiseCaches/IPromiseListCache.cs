/*
 * Declares a cache that creates string promises per account Guid and lets a value or an exception
 * be set per identity hash.
 */
#region

using System;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client.PromiseCaches {
	public interface IPromiseListCache {
		void SetValue( Guid identityHash, string value );

		void SetError( Guid identityHash, Exception exception );

		Promise<string> CreatePromise( Guid accountId );
	}
}
