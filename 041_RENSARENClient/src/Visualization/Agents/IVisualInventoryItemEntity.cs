/*
 * Generic visual entity that also exposes the inventory item view model it shows.
 */
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Agents
{
    public interface IVisualInventoryItemEntity : IGenericVisualEntity
    {
        IInventoryItemViewModel ItemViewModel { get; }
    }
}
