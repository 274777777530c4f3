/*
 * Describes a navigable node with lock, hidden and reachable flags, current and maximum health, a
 * scout state id and a description.
 */
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.ViewModels
{
	public interface INodeViewModel : INavigableViewModel
	{
		bool IsLocked { get; }
		bool IsHidden { get; }
		bool IsReachable { get; }
		int NodeMaximumHealth { get; }
		int NodeCurrentHealth { get; }
		int ScoutStateID { get; }
		string NodeDescription { get; }
	}
}
