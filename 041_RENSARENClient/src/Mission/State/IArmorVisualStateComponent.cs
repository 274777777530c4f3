/*
 * Exposes armor durability, reliability and protection as observable integers, plus observable
 * lists of the modifiers on reliability and protection.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Mission.State
{
    public interface IArmorVisualStateComponent : IVisualStateComponent, IComponent
    {
        IObservableValue<int> MaxDurability { get; }
        IObservableValue<int> CurrentDurability { get; }
        IObservableValue<int> CurrentReliability { get; }
        IObservableValue<int> Protection { get; }
        IObservableCollection<StatusValueModifier> ReliabilityModifiers { get; }
        IObservableCollection<StatusValueModifier> ProtectionModifiers { get; }
    }
}
