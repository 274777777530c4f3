/*
 * Kinds of notification; with no explicit values, Friend is 0 and Challenge is 1.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public enum NotificationType
	{
		Friend,
		Challenge
	}
}
