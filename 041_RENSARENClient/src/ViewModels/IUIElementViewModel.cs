/*
 * A navigable UI element that carries a description string.
 */
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.ViewModels
{
	public interface IUIElementViewModel : INavigableViewModel
	{
		string Description { get; }
	}
}
