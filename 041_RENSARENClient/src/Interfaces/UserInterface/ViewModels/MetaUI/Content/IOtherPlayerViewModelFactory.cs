/*
 * Declares a factory that builds an other-player view model from a Guid and a player info.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content
{
    public interface IOtherPlayerViewModelFactory
    {
        IOtherPlayerViewModel CreateViewModelFromPlayerInfo(Guid guid, PlayerInfo playerInfo);
    }
}
