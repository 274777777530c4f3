/*
 * Creates the character view model factory and the campaign view model.
 */
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
	public interface IBattleViewModelsFactory
	{
		ICharacterViewModelFactory CreateCharacterViewModelFactory();
		ICampaignViewModel CreateCampaignViewModel();
	}
}
