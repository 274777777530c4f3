/*
 * Declares a status panel that is filled from a matchmaking view model and a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.StatusPanel
{
    public interface IStatusPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IMatchMakingViewModel matchMakingViewModel, IUIContext uiContext);
    }
}
