/*
 * Read-only achievement popup data: icon path, texts, cash reward as a string, unlock details and
 * a meta-achievement flag.
 */
namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IAchievementPopupViewModel
	{
		string IconTexturePath { get; }
		string Description { get; }
		string Title { get; }
		string CashReward { get; }
		string UnlockIcon { get; }
		string UnlockDescription { get; }
		bool IsMetaAchievement { get; }
	}
}
