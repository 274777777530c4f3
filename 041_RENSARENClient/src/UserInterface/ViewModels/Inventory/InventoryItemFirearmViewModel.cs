/*
 * Extends the inventory item view model with firearm data for display. The constructor looks up
 * the caliber's name and icon from the caliber template and creates one
 * StatusValueModifierObserver per weapon stat. Each observer exposes both the stat's template
 * value and its live value with item modifications applied. The constructor also collects the
 * weapon's equipment slots as upgrade slots and fetches its range falloff component. The Current
 * and Template getters read the observers directly, and Dispose releases them before handing over
 * to the base class.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using System.Linq;
using RENSAREN.Client.Mission.State;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public class InventoryItemFirearmViewModel : InventoryItemViewModel, IInventoryItemFirearmViewModel
    {
        public IObservableValue<float> Durability { get { return mDurability; } }
        /// <summary>
        /// Starts as an observable -1 but is replaced in the constructor by the base class
        /// durability, so both properties hand out the same object.
        /// </summary>
        private readonly IObservableValue<float> mDurability = new ObservableFloat(-1);

        private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings;

        private readonly StatusValueModifierObserver mMagazineSizeObserver;
        private readonly StatusValueModifierObserver mAimBonusObserver;
        private readonly StatusValueModifierObserver mDamageMaxObserver;
        private readonly StatusValueModifierObserver mDamageMinObserver;
        private readonly StatusValueModifierObserver mPenetrationObserver;
        private readonly StatusValueModifierObserver mReliabilityObserver;

        public InventoryItemFirearmViewModel(Entity entity, IGameworldInstance instance) : base(entity, instance.StaticData)
        {
            mBindings = new BindingRepository();
            mDurability = base.Durability;

            WeaponDefinitionComponent weapon;
            // Caliber name and icon stay null if the weapon has no definition, the caliber
            // template is missing, or the template lacks a name or item info component.
            if (entity.TryGetComponent(out weapon))
            {
                var caliberEntityId = weapon.Caliber;

                EntityTemplate template;
                if( instance.StaticData.GameData.EntityDefinitions.TryGetTemplate(caliberEntityId, out template) )
                {
                    var nameComponent = template.GetComponent<NameComponent>();
                    if (nameComponent != null)
                    {
                        CaliberName = nameComponent.Name;
                    }

                    var infoComponent = template.GetComponent<ItemInfoComponent>();
                    if (infoComponent != null)
                    {
                        CaliberIconPath = infoComponent.GameIconPath;
                    }
                }
            }

            // Observers exist only for entities with a visual weapon state. Each one gets a status
            // value id to read from the entity's template and the modifier collection that changes
            // that stat.
            WeaponVisualStateComponent visualWeaponState;
            if(entity.TryGetComponent(out visualWeaponState))
            {
                // The magazine observer uses the MaxValue policy, so it reads the stat's maximum
                // and each modifier's ModifierMax. The other five use Default, reading the current
                // value and ModifierCurrent.
                mMagazineSizeObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262244, StatusValueModifierObserverPolicy.MaxValue, visualWeaponState.AmmoModifiers);
                mAimBonusObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262262, StatusValueModifierObserverPolicy.Default, visualWeaponState.AimBonusModifiers);
                mReliabilityObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262255, StatusValueModifierObserverPolicy.Default, visualWeaponState.ReliabilityModifiers);
                // Max and min damage watch the same damage modifier collection and differ only in
                // the status value id they read.
                mDamageMaxObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262248, StatusValueModifierObserverPolicy.Default, visualWeaponState.DamageModifiers);
                mDamageMinObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262247, StatusValueModifierObserverPolicy.Default, visualWeaponState.DamageModifiers);
                mPenetrationObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262245, StatusValueModifierObserverPolicy.Default, visualWeaponState.ArmorPiercingModifiers);
            }

            // Defaults to an empty list so the property is never null. With a slots component it
            // holds every slot value that is an EquipmentSlot, in the dictionary's enumeration
            // order.
            UpgradeSlots = new List<EquipmentSlot>();
            SlotsComponent slotsComponent;
            if(entity.TryGetComponent(out slotsComponent))
            {
                UpgradeSlots = slotsComponent.Slots.Where(p => p.Value is EquipmentSlot).Select(p => p.Value as EquipmentSlot).ToList();
            }

            WeaponRange = entity.GetComponent<WeaponRangeFalloffComponent>();
        }

        public string CaliberName { get; }
        public string CaliberIconPath { get; }
        
        /// <summary>
        /// These are live values that follow item modification modifiers. They read the observers,
        /// which are created only when the entity has a WeaponVisualStateComponent.
        /// </summary>
        public IObservableValue<float> CurrentMagazineSize { get { return mMagazineSizeObserver.CurrentValue; } }
        public IObservableValue<float> CurrentAimBonus { get { return mAimBonusObserver.CurrentValue; } }
        public IObservableValue<float> CurrentReliability { get { return mReliabilityObserver.CurrentValue; } }
        public IObservableValue<float> CurrentMaxDamage { get { return mDamageMaxObserver.CurrentValue; } }
        public IObservableValue<float> CurrentMinDamage { get { return mDamageMinObserver.CurrentValue; } }
        public IObservableValue<float> CurrentPenetration { get { return mPenetrationObserver.CurrentValue; } }

        /// <summary>
        /// These are the unmodified stat values from the entity's template, to compare against the
        /// Current values.
        /// </summary>
        public float TemplateMagazineSize { get { return mMagazineSizeObserver.TemplateValue; } }
        public float TemplateAimBonus { get { return mAimBonusObserver.TemplateValue; } }
        public float TemplateReliability { get { return mReliabilityObserver.TemplateValue; } }
        public float TemplateMaxDamage { get { return mDamageMaxObserver.TemplateValue; } }
        public float TemplateMinDamage { get { return mDamageMinObserver.TemplateValue; } }
        public float TemplatePenetration { get { return mPenetrationObserver.TemplateValue; } }

        public List<EquipmentSlot> UpgradeSlots { get; }
        public WeaponRangeFalloffComponent WeaponRange { get; }

        /// <summary>
        /// Disposes the bindings first, then each observer that was created, and the base view
        /// model last.
        /// </summary>
        public override void Dispose()
        {
            mBindings.Dispose();
            if (mMagazineSizeObserver != null)
            {
                mMagazineSizeObserver.Dispose();
            }
            if (mDamageMaxObserver != null)
            {
                mDamageMaxObserver.Dispose();
            }
            if (mDamageMinObserver != null)
            {
                mDamageMinObserver.Dispose();
            }
            if(mAimBonusObserver != null)
            {
                mAimBonusObserver.Dispose();
            }
            if(mReliabilityObserver != null)
            {
                mReliabilityObserver.Dispose();
            }
            if (mPenetrationObserver != null)
            {
                mPenetrationObserver.Dispose();
            }
            base.Dispose();
        }
    }
}
