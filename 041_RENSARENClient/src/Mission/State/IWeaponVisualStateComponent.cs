/*
 * Exposes a weapon's current and maximum ammo as observables, with observable lists of modifiers
 * for ammo, aim bonus, reliability and damage.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Mission.State
{
    public interface IWeaponVisualStateComponent : IVisualStateComponent, IComponent
    {
        IObservableValue<int> CurrentAmmo { get; }
        IObservableValue<int> MaxAmmo { get; }
        
        IObservableCollection<StatusValueModifier> AmmoModifiers { get; }
        IObservableCollection<StatusValueModifier> AimBonusModifiers { get; }
        IObservableCollection<StatusValueModifier> ReliabilityModifiers { get; }
        IObservableCollection<StatusValueModifier> DamageModifiers { get; }
    }
}
