/*
 * Builds a search view model for a match type and a meta gameplay controller.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IMatchmakingSearchViewModelFactory
	{
		IMatchmakingSearchViewModel Create(MatchType matchType, IMetaGameplayController metaGameplayController);
	}
}
