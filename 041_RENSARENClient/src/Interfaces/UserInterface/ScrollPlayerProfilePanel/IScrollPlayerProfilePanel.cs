/*
 * Declares a scrollable player profile panel with two SetData overloads. One passes the profile
 * view model and a base panel depth. The other passes a scrollbar, an observable holding the
 * selected content, and a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollPlayerProfilePanel
{
    public interface IScrollPlayerProfilePanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IPlayerProfileViewModel playerProfile, int basePanelDepth);

        void SetData(ILogicScrollbar scrollbar, IObservableVariable<IContentViewModel> selectedContent, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }
    }
}
