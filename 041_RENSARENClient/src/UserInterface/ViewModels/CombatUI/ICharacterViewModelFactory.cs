/*
 * Builds an ICharacterViewModel for a visual entity, with the IActiveTeam as context.
 */
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization; 
using RENSAREN.Client.Selection;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
	public interface ICharacterViewModelFactory
	{
		ICharacterViewModel CreateCharacterViewModel(IVisualEntity character, IActiveTeam activeTeam);
	}
}
