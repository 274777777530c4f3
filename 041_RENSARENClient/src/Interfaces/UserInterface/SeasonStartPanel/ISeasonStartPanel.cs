/*
 * Declares a season start panel that is filled from a league view model together with a UI
 * context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.SeasonStartPanel
{
    public interface ISeasonStartPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ILeagueViewModel viewModel, IUIContext uiContext);
    }
}
