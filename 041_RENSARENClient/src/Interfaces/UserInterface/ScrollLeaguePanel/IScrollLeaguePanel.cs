/*
 * Declares a scrollable league panel that exposes its draggable panel. Its SetData binds a league
 * view model, an observable flag for whether the overview is showing, and a callback that receives
 * a league board view model.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollLeaguePanel
{
    public interface IScrollLeaguePanel : IUserInterfaceBase, IValidProvider
    {
		void SetData(ILeagueViewModel viewModel, IObservableVariable<bool> isShowingOverview, Action<ILeagueBoardViewModel> showLeagueBoard, ILogicScrollbar scrollBar, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }
    }
}
