/*
 * Declares what an armor item's detail view binds to: observable current reliability, protection,
 * extension slots and durability, plain template values for the same stats except durability, a
 * description and the list of upgrade slots.
 */
#region Using Directives

using System.Collections.Generic;

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.UserInterface.ViewModels.Common;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface IInventoryItemArmorViewModel : INavigableViewModel
    {
        IObservableValue<float> Reliability { get; }
        IObservableValue<float> Protection { get; }
        IObservableValue<float> ExtensionSlots { get; }
        IObservableValue<float> Durability { get; }
        string Description { get; }

        float TemplateReliability { get; }
        float TemplateProtection { get; }
        float TemplateExtensionSlots { get; }

        List<EquipmentSlot> UpgradeSlots { get; }
    }
}
