/*
 * Declares one inventory slot view: the Slot it shows, its owning visual entity, its observable
 * items, size and hide flag, plus an Update call and disposal.
 */
#region Using Directives

using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Visualization.Agents;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface ISlotsViewModel : IDisposable
    {
        Slot Slot { get; }

        IGenericVisualEntity OwnerVisualEntity { get; }

        IObservableCollection<IInventoryItemViewModel> Items { get; }
        IObservableValue<int> Size { get; }
        IObservableValue<bool> Hide { get; }

        void Update();
    }
}
