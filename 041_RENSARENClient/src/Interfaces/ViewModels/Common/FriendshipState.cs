/*
 * Enumerates four friendship states with explicit integer values 0 to 3.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public enum FriendshipState
	{
		NoFriend = 0,
		Transition = 1,
		Friend = 2,
		Self = 3
	}
}
