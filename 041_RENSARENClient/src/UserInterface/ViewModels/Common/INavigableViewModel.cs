/*
 * Base navigable view model: entity, icon path, item name, two-slot flag and an Update method.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	public interface INavigableViewModel
	{
		Entity Entity { get; }
		string IconPath { get; }
		string ItemName { get; }
		bool IsTwoSlotItem { get; }

		void Update();
	}
}
