using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IInventoryViewModel
	{
		/// <summary>
		/// Ids of items changed since the player last viewed them.
		/// </summary>
		IObservableCollection<ulong> UnseenChanges { get; }

        /// <summary>
        /// All items and its aggregated quantity the player owns excluding
        /// shells
        /// </summary>
		IObservableCollection<ulong> Items { get; }

        /// <summary>
        /// All shells for all types that the player owns. Shells
        /// should just be addressed by the item ids (shell ids) as they
        /// have no backing entity
        /// </summary>
		IObservableCollection<IObservableInventoryItem> Shells { get; }

		/// <summary>
		/// Looks a shell up by its item id, as shells have no separate entity.
		/// </summary>
		IObservableInventoryItem GetShell(ulong shellId);
	}
}
