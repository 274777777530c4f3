/*
 * Declares IInitDownloadPanel, whose SetData takes a remote file loader progress source, an update
 * dispatcher and UI configuration. These are the same three inputs that IInitDownloadScene takes.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.UserInterface.InitDownloadPanel
{
    public interface IInitDownloadPanel : IUserInterfaceBase, IValidProvider
    {
	    void SetData(IRemoteFileLoaderProgress download, IUpdateDispatcher updateDispatcher, IUiConfiguration uiConfig);
    }
}
