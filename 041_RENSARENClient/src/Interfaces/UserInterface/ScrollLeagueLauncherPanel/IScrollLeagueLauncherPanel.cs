/*
 * Declares a scrollable launcher panel that exposes its draggable panel. It can be filled from a
 * league view model or from a survival mode view model, and both SetData overloads take the same
 * scrollbar, challenge controller, entity id and UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherPanel
{
    public interface IScrollLeagueLauncherPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ILeagueViewModel leagueViewModel, ILogicScrollbar scrollbar, IChallengeController challengeController, string entityId, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }

        void SetData(ISurvivalModeViewModel survivalModeViewModel, ILogicScrollbar scrollbar, IChallengeController challengeController, string entityId, IUIContext uiContext);
    }
}
