/*
 * Declares an armor display: observable maximum and current durability, an equipped flag,
 * protection, and the entities in the head, body and leg slots, plus an UpdateArmor call. Its base
 * interfaces make it disposable and aware of screenshot mode.
 */
#region Using Directives

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

using RENSAREN.UnityCommons;

#endregion

namespace RENSAREN.Client.ViewModels
{
    public interface IArmorViewModel : IDisposable, IScreenshotModeAware
    {
        IObservableValue<int> MaxDurability { get; }
        IObservableValue<int> CurrentDurability { get; }
        IObservableValue<bool> IsArmorEquipped { get; }
        IObservableValue<int> Protection { get; }
        IObservableValue<Entity> HeadSlotEntity { get; }
        IObservableValue<Entity> BodySlotEntity { get; }
        IObservableValue<Entity> LegSlotEntity { get; }
        
        void UpdateArmor();
    }
}
