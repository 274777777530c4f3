/*
 * Declares a loading scene with exactly the same members as ILoadingScene. Because it is a
 * separate type, an ILoadingScene implementation cannot be passed where this one is expected.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInit
{
	public interface ILoadingSceneInit : ILoadingScreen, IUserInterfaceScene, IDisposable
	{
		void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetLoadingStep, bool isInitialLoadingScreen);
		void PushAssetBundleLoadingProgress( ILoadingProgress loadingProgress );
	}
}
