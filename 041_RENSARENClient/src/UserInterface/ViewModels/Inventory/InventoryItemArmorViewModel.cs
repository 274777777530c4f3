/*
 * Extends the general inventory item view model with armor figures. Observers for additional
 * inventory space, reliability and protection are created only when the entity carries the
 * matching visual-state components, and each exposed value falls back to 0 when its observer is
 * missing. Durability is taken from the observable the base view model already holds. Upgrade
 * slots are read once from the entity's slots component during construction. Dispose releases the
 * three observers before the base bindings.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using Entity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;
using IGameworldInstance = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using ArmorVisualStateComponent = RENSAREN.Client.Mission.State.ArmorVisualStateComponent;
using ItemVisualStateComponent = RENSAREN.Client.Mission.State.ItemVisualStateComponent;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    /// <summary>
    /// For armor items.
    /// </summary>
    public class InventoryItemArmorViewModel : InventoryItemViewModel, IInventoryItemArmorViewModel, INavigableViewModel
    {
        public IObservableValue<float> Durability => mDurability;
        /// <summary>
        /// Starts at -1. The constructor replaces it with the base Durability observable when the
        /// entity has an ItemVisualStateComponent, so both levels then expose the same observable.
        /// </summary>
        private readonly IObservableValue<float> mDurability = new ObservableFloat(-1);

        private readonly IObservableValue<int> mDurabilityState = new ObservableVariable<int>(GameLogicIDs.States.DurabilityIntact);
        private readonly IObservableVariable<string> mDurabilityIconPath = new ObservableVariable<string>("");

        /// <summary>
        /// Each observer stays null when the entity lacks the component it is built from, which is
        /// why every getter and Dispose below checks for null.
        /// </summary>
        private StatusValueModifierObserver mReliabilityObserver;
        private StatusValueModifierObserver mProtectionObserver;
        private StatusValueModifierObserver mAdditionalSpaceObserver;

        public InventoryItemArmorViewModel(Entity entity, IGameworldInstance instance)
            : base(entity, instance.StaticData)
        {
            // Additional space and durability both depend on the item visual state, so an entity
            // without it keeps the field defaults: durability -1, state DurabilityIntact and an
            // empty icon path.
            if (entity.TryGetComponent<ItemVisualStateComponent>(out var itemVisualState))
            {
                // additional space
                mAdditionalSpaceObserver = new StatusValueModifierObserver(entity, instance.StaticData, GameLogicIDs.ItemStatusValues.AdditionalInventorySpace, StatusValueModifierObserverPolicy.Default, itemVisualState.AdditionalSpaceModifier);

                // durability
                mDurability = base.Durability;
                // Takes the base state observable, which the base constructor already pulled from
                // the same visual state component.
                mDurabilityState = DurabilityState;
                // Evaluated once at construction from the current durability state.
                mDurabilityIconPath.Value = GetDurabilityIconPath();
            }

            // Reliability and protection are built from the armor visual state's two modifier
            // collections. The reliability observer reads the item's Durability status value.
            if (entity.TryGetComponent<ArmorVisualStateComponent>(out var armorVisualState))
            {
                // reliability
                mReliabilityObserver = new StatusValueModifierObserver(entity, instance.StaticData, GameLogicIDs.ItemStatusValues.Durability, StatusValueModifierObserverPolicy.Default, armorVisualState.ReliabilityModifiers);

                // protection
                mProtectionObserver = new StatusValueModifierObserver(entity, instance.StaticData, GameLogicIDs.ItemStatusValues.ArmorProtection, StatusValueModifierObserverPolicy.Default, armorVisualState.ProtectionModifiers);
            }

            // The list stays empty without a SlotsComponent. Otherwise only slot entries whose
            // value is an EquipmentSlot are kept, in the slots collection's enumeration order.
            UpgradeSlots = new List<EquipmentSlot>();
            if (entity.TryGetComponent<SlotsComponent>(out var slotsComponent))
                UpgradeSlots = slotsComponent.Slots.Where(p => p.Value is EquipmentSlot).Select(p => p.Value as EquipmentSlot).ToList();
        }

        /// <summary>
        /// The additional space, reliability and protection observers are disposed here.
        /// </summary>
        public override void Dispose()
        {
            // The null-conditional calls cover observers that were never created because their
            // component was absent.
            mAdditionalSpaceObserver?.Dispose();
            mReliabilityObserver?.Dispose();
            mProtectionObserver?.Dispose();
            // Base bindings are released last, after the observers that belong to this class.
            base.Dispose();
        }

        public IObservableValue<float> Reliability
        {
            get
            {
                // Without an observer, each access creates a new observable holding 0, so callers
                // get a fixed zero rather than a shared live value.
                if (mReliabilityObserver == null)
                    return new ObservableFloat(0);
                return mReliabilityObserver.CurrentValue;
            }
        }

        public IObservableValue<float> Protection
        {
            get
            {
                if (mProtectionObserver == null)
                    return new ObservableFloat(0);
                return mProtectionObserver.CurrentValue;
            }
        }

        /// <summary>
        /// Exposes the additional inventory space observer, with the same zero fallback as
        /// Reliability and Protection.
        /// </summary>
        public IObservableValue<float> ExtensionSlots
        {
            get
            {
                if (mAdditionalSpaceObserver == null)
                    return new ObservableVariable<float>(0);
                return mAdditionalSpaceObserver.CurrentValue;
            }
        }

        /// <summary>
        /// Each template value is 0 when its matching observer was never created.
        /// </summary>
        public float TemplateReliability => mReliabilityObserver == null ? 0 : mReliabilityObserver.TemplateValue;
        public float TemplateProtection => mProtectionObserver == null ? 0 : mProtectionObserver.TemplateValue;
        public float TemplateExtensionSlots => mAdditionalSpaceObserver == null ? 0 : mAdditionalSpaceObserver.TemplateValue;

        /// <summary>
        /// Assigned only in the constructor, so later slot changes on the entity do not appear
        /// here.
        /// </summary>
        public List<EquipmentSlot> UpgradeSlots { get; }
    }
}
