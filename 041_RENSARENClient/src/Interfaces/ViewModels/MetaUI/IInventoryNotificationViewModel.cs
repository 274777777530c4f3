using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	/// <summary>
	/// Convenience class to wrap all the part where equipped items changed
	/// </summary>
	public interface IInventoryNotificationViewModel : IDisposable
	{
		/// <summary>
		/// Flags for unseen changes per item category, used for badges on menu buttons.
		/// </summary>
		IObservableValue<bool> HasInventoryChanges { get; }
		IObservableValue<bool> HasChampionChanges { get; }
		IObservableValue<bool> HasShipChanges { get; }
		IObservableValue<bool> HasAttackShellChanges { get; }
		IObservableValue<bool> HasSupportShellChanges { get; }
		IObservableValue<bool> HasAetherShellChanges { get; }
		IObservableValue<bool> HasTrickShellChanges { get; }
	}
}
