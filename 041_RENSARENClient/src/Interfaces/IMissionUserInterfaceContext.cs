/*
 * Gives mission UI access to the friends list, the other-player view model factory and the account
 * system, and holds a settable achievement popup controller.
 */
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces
{
    public interface IMissionUserInterfaceContext
    {
        IFriendsListController FriendsList { get; }

        IOtherPlayerViewModelFactory OtherPlayerViewModelFactory { get; }

        IAccountSystemCommunication AccountSystem { get; }

        IAchievementPopupController AchievementPopupController { get; set; }
    }
}
