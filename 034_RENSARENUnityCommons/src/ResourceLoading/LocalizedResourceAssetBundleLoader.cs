/*
 * Loads an asset bundle for one fixed language from streaming assets and exposes the
 * callback-based load as a promise.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.UnityCommons.ResourceLoading
{
	public class LocalizedResourceAssetBundleLoader
	{
		private const string LOCALIZED_RESOURCES_PATH = "LocalizedResources";

		private readonly string mLanguage;
		private readonly IStreamingAssetFileLoader mStreamingAssetFileLoader;

		public LocalizedResourceAssetBundleLoader(IStreamingAssetFileLoader streamingAssetFileLoader, string language)
		{
			mStreamingAssetFileLoader = streamingAssetFileLoader;
			mLanguage = language;
		}

		/// <summary>
		/// The file path is built from the bundle name and the language: "CommonAssets" with
		/// language "en" gives "LocalizedResources/en/CommonAssets.unity3d". The promise is
		/// returned at once and settled later by OnAssetBundleLoaded.
		/// </summary>
		public IPromise<IAssetBundle> LoadAssetBundle( string assetBundleName )
		{
			Promise<IAssetBundle> promise = new Promise<IAssetBundle>( false );
			string assetBundleFileName = string.Format( "{0}.unity3d", assetBundleName );
			string localizedFilePath = string.Format( "{0}/{1}/{2}", LOCALIZED_RESOURCES_PATH, mLanguage, assetBundleFileName );
			mStreamingAssetFileLoader.LoadAssetBundle(
				localizedFilePath,
				assetBundle =>
				{
					OnAssetBundleLoaded(assetBundle, promise );
				} );
			return promise;
		}

		/// <summary>
		/// A failed load rejects the promise with an Exception carrying the result's error text.
		/// Otherwise the promise resolves with the loaded bundle.
		/// </summary>
		private void OnAssetBundleLoaded( LoadResult<IAssetBundle> assetBundleLoadResult, Promise<IAssetBundle> promise )
		{
			if ( !assetBundleLoadResult.Succeeded )
			{
				promise.Set( new System.Exception( assetBundleLoadResult.Error ) );
				return;
			}
			promise.Set( assetBundleLoadResult.Value );
		}
	}
}
