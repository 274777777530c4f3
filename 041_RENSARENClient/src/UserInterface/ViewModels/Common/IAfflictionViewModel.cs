/*
 * Adds a state count, a name suffix, the current DescriptiveStateDefinition and modification
 * texts. INavigableViewModel is inherited both directly and through ICharacterStatusViewModel,
 * which C# allows.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	public interface IAfflictionViewModel : ICharacterStatusViewModel, INavigableViewModel
	{
		int NumberOfStates { get; }
		string ItemNameSuffix { get; }
		DescriptiveStateDefinition CurrentState { get; }
		IEnumerable<ModificationTextComponent> ModificationText { get; }
	}
}
