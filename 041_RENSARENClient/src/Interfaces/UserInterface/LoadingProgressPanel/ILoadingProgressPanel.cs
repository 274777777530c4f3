/*
 * Declares a disposable panel whose only setup input is the UI configuration passed to SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Configuration;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingProgressPanel
{
	public interface ILoadingProgressPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IUiConfiguration uiConfig );
	}
}
