/*
 * Declares a scrollable casual launcher panel built on a league player search view model. The
 * scrollbar is supplied from outside, and the panel's draggable panel is exposed to callers.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollCasualLauncherPanel
{
    using System;

    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollCasualLauncherPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Besides the view model and scrollbar, this also takes a challenge controller and the UI
        /// context.
        /// </summary>
        void SetData(ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, ILogicScrollbar scrollBar, IChallengeController challengeController, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }
    }
}
