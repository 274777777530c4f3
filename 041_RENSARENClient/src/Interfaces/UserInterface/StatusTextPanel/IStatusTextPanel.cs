/*
 * Declares a status text panel that uses the same matchmaking view model type as IStatusPanel, but
 * takes an update dispatcher instead of a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.StatusTextPanel
{
    public interface IStatusTextPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IMatchMakingViewModel matchMakingViewModel, IUpdateDispatcher updateDispatcher);
    }
}
