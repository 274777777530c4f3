/*
 * Creates profile page view models through a parameterless CreatePage.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IPlayerProfilePageViewModelFactory
	{
		IPlayerProfilePageViewModel CreatePage();
	}
}
