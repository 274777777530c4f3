/*
 * GameClientUnityPreloader loads an optional resources asset bundle before startup goes on. When
 * the configured path is null or empty, the finish callback runs at once. Otherwise a
 * RemoteFileLoader fetches the bundle and its progress is handed to the loading scene. The load
 * result decides the outcome: on success the bundle is registered as a resource loader and the
 * finish callback runs. On failure the error is logged and a failed-init scene is shown, and the
 * finish callback is never called.
 */
using System;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInit;
using RENSAREN.Client.UserInterface.InitFailedScene;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client
{
	public class GameClientUnityPreloader
	{
		private readonly IInstrumentation mInstrumentation;
		private readonly Action mOnLoadFinishedCallback;
		private readonly ICoroutineService mCoroutineService;
		private readonly ILogicRoot mUiRoot;
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly IUiConfiguration mUiConfig;
		private readonly ILoadingSceneInit mDefaultLoadingScene;

		public GameClientUnityPreloader(IInstrumentation instrumentation, Action onLoadFinishedCallback,
			ICoroutineService coroutineService, ILogicRoot uiRoot, IUpdateDispatcher updateDispatcher,
			IUiConfiguration uiConfig, ILoadingSceneInit defaultLoadingScene)
		{
			mInstrumentation = instrumentation;
			mOnLoadFinishedCallback = onLoadFinishedCallback;
			mCoroutineService = coroutineService;
			mUiRoot = uiRoot;
			mUpdateDispatcher = updateDispatcher;
			mUiConfig = uiConfig;
			mDefaultLoadingScene = defaultLoadingScene;
		}

		public void LoadResourcesAssetBundle(BaseConfiguration baseConfiguration)
		{
			// A null or empty bundle path skips loading entirely.
			if (String.IsNullOrEmpty(baseConfiguration.ResourcesAssetBundlePath))
			{
				mOnLoadFinishedCallback.Invoke();
			}
			else
			{
				// The loader gets the build number and the platform's asset-bundle caching flag.
				RemoteFileLoader loader = new RemoteFileLoader(string.Empty, mCoroutineService, baseConfiguration.BuildNumber, ClientRuntimePlatform.Instance.UseAssetBundleCaching);
				IRemoteFileLoaderProgress progress = loader.LoadAssetBundle(baseConfiguration.ResourcesAssetBundlePath, OnResourcesAssetBundleLoaded);
				
				// The loading scene receives the progress object so it can display the bundle
				// download.
				mDefaultLoadingScene.PushAssetBundleLoadingProgress(progress);
			}
		}
		
		private void OnResourcesAssetBundleLoaded(RENSAREN.UnityCommons.Interfaces.Utilities.LoadResult<AssetBundle> result)
		{
			// Either signal counts as failure. For example, Succeeded true with a non-empty Error
			// still takes this branch.
			if (!result.Succeeded || !String.IsNullOrEmpty(result.Error))
			{
				Logger.Error("Error loading resources asset bundle: {0}", result.Error);
				
				// The finish callback is not invoked on this path, so startup halts at the failed
				// scene.
				InitFailedSceneLogic failedLogic = new InitFailedSceneLogic(mUiRoot);
				failedLogic.Show();
			}
			else
			{
				// The loader is registered before the callback, so code run by the callback can
				// already resolve resources from the bundle.
				UnityResources.AddLoader(new AssetBundleResourceLoader(result.Value));
				mOnLoadFinishedCallback.Invoke();
			}
		}
	}
}
