using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Holds the services the mission user interface can reach, as handed over once they are
    /// initialized. The achievement popup controller may be replaced later.
    /// </summary>
    public class MissionUserInterfaceContext : IMissionUserInterfaceContext
    {
        public MissionUserInterfaceContext(IFriendsListController friendsList, IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IAccountSystemCommunication accountSystem, IAchievementPopupController achievementPopupController)
        {
            FriendsList = friendsList;
            OtherPlayerViewModelFactory = otherPlayerViewModelFactory;
            AccountSystem = accountSystem;
            AchievementPopupController = achievementPopupController;
        }

        public IFriendsListController FriendsList { get; }

        public IOtherPlayerViewModelFactory OtherPlayerViewModelFactory { get; }

        public IAccountSystemCommunication AccountSystem { get; }

        public IAchievementPopupController AchievementPopupController { get; set; }
    }
}
