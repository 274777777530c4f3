/*
 * Declares an inventory as an observable collection of slot views, with an Update call and
 * disposal.
 */
#region Using Directives

using System;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface IInventoryViewModel : IDisposable
    {
        IObservableCollection<ISlotsViewModel> Slots { get; }

        void Update();
    }
}
