/*
 * Declares access to the main menu view model and a factory for player management panels. The
 * factory takes mission commands and the current meta systems context.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using System;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IProfileUIViewModel : IDisposable
    {
        IMainMenuViewModel MainMenuViewModel { get; }

        IPlayerManagementPanelViewModel CreatePlayerManagementPanelViewModel(IMissionCommands missionCommand, MetaSystemsContext currentGameContext);
    }
}
