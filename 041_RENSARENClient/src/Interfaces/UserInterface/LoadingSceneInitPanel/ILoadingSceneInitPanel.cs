/*
 * Declares the panel counterpart of the loading scene. Its SetData adds an IUIContext to the
 * scene's arguments and takes the same step count and flags. OnLocalizationLoaded is a separate
 * parameterless notification.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInitPanel
{
	public interface ILoadingSceneInitPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetBundleStep, bool isInitialLoadingScreen, IUIContext uiContext);
		void PushAssetBundleLoadingProgress(ILoadingProgress loadingProgress);
		/// <summary>
		/// Takes no arguments, so the panel must already hold everything it needs from SetData when
		/// this is called.
		/// </summary>
		void OnLocalizationLoaded();
	}
}
