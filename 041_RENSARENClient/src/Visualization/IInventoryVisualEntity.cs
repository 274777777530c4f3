/*
 * A generic visual entity that also exposes an inventory view model, can be disposed, and can
 * produce an IGenericVisualEntitySnapshot.
 */
using System;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;

namespace RENSAREN.Client.Visualization
{
    public interface IInventoryVisualEntity : IGenericVisualEntity, IDisposable, ISnapshotable<IGenericVisualEntitySnapshot>
    {
        IInventoryViewModel InventoryViewModel { get; }
    }
}
