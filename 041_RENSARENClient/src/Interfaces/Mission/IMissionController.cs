/*
 * Starts missions from instance data together with the meta UI controller and master image view
 * model, and raises an event on shutdown. The services it relies on, such as chat, friends list,
 * other player view models, account communication and achievement popups, arrive later through
 * OnServicesInitialized instead of at construction.
 */
using System;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface IMissionController : IMissionHost
    {
        void StartMission(MissionInstanceData missionInstanceData, IMetaUserinterfaceController metaUserinterface, IClientMasterImageViewModel clientMasterImageViewModel);
        event EventHandler OnMissionShutdown;
        void OnServicesInitialized(IChatViewModel chatViewModel,
                                   Metagameplay.Friends.IFriendsListController friendsList,
                                   IOtherPlayerViewModelFactory otherPlayerViewModelFactory,
                                   IAccountSystemCommunication accountSystemCommunication,
                                   IAchievementPopupController achievementPopupController);
    }
}
