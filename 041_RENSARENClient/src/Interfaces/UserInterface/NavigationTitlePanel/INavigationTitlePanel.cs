/*
 * Declares a navigation title panel whose title is set either from a league view model or from a
 * plain string. Both overloads also take the UI context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.NavigationTitlePanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface INavigationTitlePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ILeagueViewModel leagueViewModel, IUIContext uiContext);

        void SetData(string title, IUIContext uiContext);
    }
}
