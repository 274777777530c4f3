/*
 * Contract for a layer, instantiated through ILayer, that exposes the savegame manager, main menu
 * manager, achievement storage, profile UI view model and multiplayer manager. It also carries an
 * instantiation flag.
 */
using System;
using RENSAREN.Client.Savegames;
using Dalvevio.Platform;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using Dalvevio.Multiplayer;

namespace RENSAREN.Client
{
    public interface IProfileLayer : ILayer, IDisposable
    {
        ISavegameManager SavegameManager { get; }
        IMainMenuManager MainMenuManager { get; }
        IAchievementStorage AchievementStorage { get; }
        IProfileUIViewModel ViewModel { get; }
        IMultiplayerManager MultiplayerManager { get; }
        bool IsInstantiated { get; }
    }
}
