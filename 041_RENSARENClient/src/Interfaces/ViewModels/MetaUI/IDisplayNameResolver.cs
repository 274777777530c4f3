using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    /// <summary>
    /// A resources to resolve an identity to a player name
    /// </summary>
	public interface IDisplayNameResolver
	{
        /// <summary>
        /// Resolves the display name for a specific identity
        /// </summary>
        /// <param name="identityId">The identity to resolve</param>
        /// <returns>A promise containing the player name on success</returns>
		IPromise<string> ResolveName(Guid identityId);

        /// <summary>
        /// Requests a number of display name mappings to be cached. This is mainly an optimization method to reduce the number of roundtrips for display names
        /// </summary>
        /// <param name="identityIds">The ids to cache display names for</param>
        /// <returns>True if the cache has been filled</returns>
		IPromise<bool> CacheDisplayNames(IEnumerable<Guid> identityIds);
	}
}
