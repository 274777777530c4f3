/*
 * Declares a disposable loading panel whose members match ILoadingSceneInitPanel. SetData takes
 * instrumentation, step count, two flags and the UI context. Progress updates and the localization
 * notification arrive through their own calls.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingScenePanel
{
	public interface ILoadingScenePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IInstrumentation instrumentation, int numberOfSteps, bool hasAssetBundleStep, bool isInitialLoadingScreen, IUIContext uiContext );
		void PushAssetBundleLoadingProgress( ILoadingProgress loadingProgress );
		/// <summary>
		/// Parameterless hook, so any state it uses must come from an earlier SetData call.
		/// </summary>
		void OnLocalizationLoaded();
	}
}
