/*
 * Adds damage range figures to the general inventory item view model. Two observers, for maximum
 * and minimum damage, are built from the modifier lists of either the weapon or the explosives
 * visual state. Each exposed value falls back to 0 when its observer is missing. Dispose releases
 * both observers before the base bindings.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.NGUI.DataBinding;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    /// <summary>
    /// For weapon items.
    /// </summary>
    public class InventoryItemWeaponViewModel : InventoryItemViewModel, IInventoryItemWeaponViewModel
    {
        /// <summary>
        /// Without an observer, each access creates a new observable holding 0 instead of returning
        /// a shared live value.
        /// </summary>
        public IObservableValue<float> CurrentMaxDamage => mDamageMaxObserver == null ? new ObservableVariable<float>(0) : mDamageMaxObserver.CurrentValue;
        public IObservableValue<float> CurrentMinDamage => mDamageMinObserver == null ? new ObservableVariable<float>(0) : mDamageMinObserver.CurrentValue;

        /// <summary>
        /// Each template value is 0 when its matching observer was never created.
        /// </summary>
        public float TemplateMaxDamage => mDamageMaxObserver == null ? 0 : mDamageMaxObserver.TemplateValue;
        public float TemplateMinDamage => mDamageMinObserver == null ? 0 : mDamageMinObserver.TemplateValue;

        private readonly StatusValueModifierObserver mDamageMaxObserver;
        private readonly StatusValueModifierObserver mDamageMinObserver;

        public InventoryItemWeaponViewModel(Entity entity, IStaticData staticData)
            : base(entity, staticData)
        {

            // An entity that carries both the weapon and the explosives visual state skips this
            // branch and is handled as an explosive below. Both observers here share the weapon's
            // DamageModifiers and differ only in the status value they read.
            if (entity.TryGetComponent<RENSAREN.Client.Mission.State.WeaponVisualStateComponent>(out var weaponState) && !entity.HasComponent<RENSAREN.Client.Mission.State.ExplosivesVisualStateComponent>())
            {
                mDamageMaxObserver = new StatusValueModifierObserver(entity, staticData, GameLogicIDs.ItemStatusValues.DamageMaximum, StatusValueModifierObserverPolicy.Default, weaponState.DamageModifiers);
                mDamageMinObserver = new StatusValueModifierObserver(entity, staticData, GameLogicIDs.ItemStatusValues.DamageMinimum, StatusValueModifierObserverPolicy.Default, weaponState.DamageModifiers);
            }
            else if (entity.TryGetComponent<RENSAREN.Client.Mission.State.ExplosivesVisualStateComponent>(out var explosiveState))
            {
                mDamageMinObserver = new StatusValueModifierObserver(entity, staticData, GameLogicIDs.ItemStatusValues.DamageMaximum, StatusValueModifierObserverPolicy.Default, explosiveState.DamageModifiers);
                mDamageMaxObserver = new StatusValueModifierObserver(entity, staticData, GameLogicIDs.ItemStatusValues.DamageMaximum, StatusValueModifierObserverPolicy.Default, explosiveState.DamageModifiers);
            }
        }

        public override void Dispose()
        {
            // The null-conditional calls cover observers that were never created because neither
            // visual state component was present.
            mDamageMaxObserver?.Dispose();
            mDamageMinObserver?.Dispose();
            base.Dispose();
        }
    }
}
