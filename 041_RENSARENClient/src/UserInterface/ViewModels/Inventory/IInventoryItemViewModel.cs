/*
 * Declares the state every inventory item view shares: observable modification flag, quantity,
 * durability value, state and icon path, collections of selected skills, skill cost modifications
 * and modification texts, and a fixed background path and description. It extends IDisposable, so
 * whoever creates an item view is expected to dispose of it.
 */
#region Using Directives

using Dalvevio.Core.Compatibility;
using System;
using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.UserInterface.ViewModels.Common;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface IInventoryItemViewModel : INavigableViewModel, IDisposable
    {
        IObservableValue<bool> HasModifications { get; }

        IObservableValue<int> Quantity { get; }
        IObservableValue<int> DurabilityState { get; }
        IObservableValue<string> DurabilityIconPath { get; }
        IObservableValue<float> Durability { get; }

        IObservableCollection<int> SelectedItemSkills { get; }

        IObservableCollection<SkillCostModification> SkillCostModifications { get; }
        IObservableCollection<ModificationTextComponent> ModificationText { get; }

        string BackgroundPath { get; }
        string Description { get; }
    }
}
