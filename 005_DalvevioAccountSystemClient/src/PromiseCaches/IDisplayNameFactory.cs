/*
 * Declares a factory that creates a promised display name for one identity hash, or one promise
 * for an array of hashes.
 */
#region

using System;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client.PromiseCaches {
	public interface IDisplayNameFactory {
		Promise<string> Create( Guid identityHash );

		Promise<GetMultipleDisplayNamesResult> CreatePromises( Guid[] identityHashes );
	}
}
