/*
 * Declares a loading scene built on ILoadingScreen. SetData fixes the step count and flags once,
 * and PushAssetBundleLoadingProgress delivers asset-bundle progress objects through a separate
 * call.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingScene
{
	public interface ILoadingScene : ILoadingScreen, IUserInterfaceScene, IDisposable
	{
		void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetLoadingStep, bool isInitialLoadingScreen);
		void PushAssetBundleLoadingProgress( ILoadingProgress loadingProgress );
	}
}
