/*
 * Authorizes Unity's asset caching with the given caching configuration. Invalid configurations
 * are skipped, and authorization failures are only logged.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.RuntimePlatforms {
	[IgnoreForCoverage]
	public class WebplayerCachingWrapper {
		private readonly CachingConfiguration mCachingConfiguration;

		public WebplayerCachingWrapper(CachingConfiguration cachingConfiguration) {
			mCachingConfiguration = cachingConfiguration;
		}

		public void Initialize() {
			Logger.Info("Initializing caching: valid {0}", mCachingConfiguration.IsValid);

			// An invalid configuration returns right after logging its validity, so
			// Caching.Authorize is not called.
			if (!mCachingConfiguration.IsValid)
				return;

			// Passes name, domain, size, expiration and signature to Unity; a false result only
			// logs an error and nothing is thrown.
			if (!Caching.Authorize(mCachingConfiguration.Name,
								   mCachingConfiguration.Domain,
								   mCachingConfiguration.Size,
								   mCachingConfiguration.Expiration,
								   mCachingConfiguration.Signature)) {
				Logger.Error("Failed to initialize unity caching!");
			}
		}
	}
}
