/*
 * Navigable view model adding UI visibility, a stage, a description, a Unity Color and an isBad
 * flag.
 */
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	public interface ICharacterStatusViewModel : INavigableViewModel
	{
		bool IsVisibleInUi { get; }
		int Stage { get; }
		string Description { get; }
		Color Color { get; }
		bool isBad { get; }
	}
}
