/*
 * Exposes a character's bindable state: health and health state, current and maximum standard,
 * movement and resting actions, current and maximum suspicion, and flags for activation, stealth
 * and overwatch. Each value is an IObservableValue, so bound views can follow its changes.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Mission.State
{
    public interface ICharacterVisualStateComponent : IVisualStateComponent, IComponent
    {
        IObservableValue<int> CurrentHealth { get; }
        IObservableValue<int> StandardActions { get; }
        IObservableValue<int> MaxStandardActions { get; }
        IObservableValue<int> MovementActions { get; }
        IObservableValue<int> MaxMovementActions { get; }
        IObservableValue<int> RestingActions { get; }
        IObservableValue<int> MaxRestingActions { get; }
        IObservableValue<bool> IsActivatable { get; }
        IObservableValue<int> MaximumHealth { get; }
        IObservableValue<int> HealthState { get; }
        IObservableValue<bool> IsInStealthMode { get; }
        IObservableValue<bool> IsInOverwatch { get; }
        IObservableValue<int> CurrentSuspicion { get; }
        IObservableValue<int> MaximumSuspicion { get; }
    }
}
