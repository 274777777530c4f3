using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.ViewModels
{
    /// <summary>
    /// Infos about Characters
    /// </summary>
    public interface ICharacterViewModel : IDisposable, IScreenshotModeAware
    {
        /// <summary>
        /// Health comes as three observables: CurrentHealth, MaximumHealth and CharacterMaxHealth.
        /// The contract does not relate the two maxima, so a binding that shows a ratio must choose
        /// one explicitly.
        /// </summary>
        IObservableValue<int> CurrentHealth { get; }
        IObservableValue<int> MaximumHealth { get; }
        IObservableValue<int> CharacterMaxHealth { get; }
        IObservableValue<float> NaturalArmor { get; }
        IObservableValue<int> CurrentHydrationLevel { get; }
        IObservableValue<int> MaxHydrationLevel { get; }
        IObservableValue<int> HydrationState { get; }
        IObservableValue<int> CurrentRage { get; }
        IObservableValue<int> MaximumRage { get; }
        IObservableValue<int> CurrentImmuneSystem { get; }
        IObservableValue<int> CurrentSuspicion { get; }
        IObservableValue<int> MaximumSuspicion { get; }
        IObservableValue<bool> PreviewChanceForSuccessVisibility { get; }
        IObservableValue<bool> SelectionMarkerVisibility { get; }
        IObservableValue<bool> EnemyMarkerVisibility { get; }
        IVisualEntity VisualEntity { get; }
        string CharacterName { get; }
        IObservableValue<bool> IsDeadOrUnconsciousOrShock { get; }
        IObservableValue<bool> AllyTargetMarkerVisibility { get; }
        IObservableValue<bool> IsControlledByMyPlayer { get; }
        IObservableCollection<IAfflictionViewModel> Afflictions { get; }
        IObservableCollection<IPerkViewModel> Perks { get; }
        IObservableCollection<IStatusEffectViewModel> StatusEffects { get; }
        IObservableValue<int> HealthState { get; }
        IObservableValue<int> ConsciousnessState { get; }
        IObservableValue<bool> IsInStealthMode { get; }
        IObservableValue<bool> IsCharacterVisible { get; }
        IObservableValue<string> AwarenessStateName { get; }
        IObservableValue<int> AwarenessStateId { get; }
        IObservableValue<bool> SeesEntityOnPath { get; }
        IObservableValue<bool> HearsEntityOnPath { get; }
        IObservableValue<bool> HearsEntity { get; }
        IObservableValue<bool> IsInOverwatch { get; }
        IObservableValue<int> CurrentRelationshipToMercs { get; }
        IObservableValue<int> StandardActions { get; }
        IObservableValue<int> MaxStandardActions { get; }
        IObservableValue<bool> IsTargetable { get; }
        IObservableValue<float> CurrentCth { get; }
        /// <summary>
        /// Takes an already evaluated preview. UnsetSkillPreview further down is the counterpart
        /// that clears it, so code that sets a preview needs a matching unset.
        /// </summary>
        void SetSkillPreview(EvaluatedSkillPreview skillPreview);
        /// <summary>
        /// These bool Update* calls are how the sensing flags above are written, since those
        /// observables are get-only.
        /// </summary>
        void UpdateSeesEntityOnPath(bool seesEntity);
        void UpdateHearsEntityOnPath(bool hearsEntity);
        void UpdateHearedByActivity(bool hearsEntity);
        void UnsetSkillPreview();
        /// <summary>
        /// Takes only the numeric state id, although AwarenessStateName and AwarenessStateId are
        /// both exposed.
        /// </summary>
        void UpdateAwarenessState(int stateId);
        void UpdateIsCharacterControllableByMe();
        /// <summary>
        /// The died flag travels with the hide request, and the interface gives no other way to
        /// tell whether a hide came from death.
        /// </summary>
        void Hide(bool died);
        /// <summary>
        /// OnActionStart and OnActionEnd repeat the same pair on IMissionViewModel and IScene, so
        /// an action's start and end can be passed down to each character.
        /// </summary>
        void OnActionStart();
        void OnActionEnd();
        /// <summary>
        /// IsCharacterVisible is get-only, so this call is the interface's write path for character
        /// visibility.
        /// </summary>
        void UpdateCharacterVisibility(bool isVisible);
    }
}
