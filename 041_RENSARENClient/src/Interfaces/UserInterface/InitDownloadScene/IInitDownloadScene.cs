/*
 * Declares the download scene contract, whose SetData takes remote file loader progress, an update
 * dispatcher and UI configuration, matching IInitDownloadPanel.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.UserInterface.InitDownloadScene
{
	public interface IInitDownloadScene : IUserInterfaceScene
	{
		void SetData(IRemoteFileLoaderProgress progress, IUpdateDispatcher updateDispatcher, IUiConfiguration uiConfig);
	}
}
