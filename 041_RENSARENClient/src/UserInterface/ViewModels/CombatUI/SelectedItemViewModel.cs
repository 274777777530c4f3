/*
 * Tracks, for one character, the item it holds, that item's loaded and maximum ammo, the ammo or
 * uses left in the inventory, whether weapons can be cycled, and the targets of the skill being
 * aimed, all as observable values for data binding. Ammo values come from bindings on the held
 * weapon's visual state component, and each ammo change also recounts inventory ammo. Targets
 * arrive through the selection's OnTargetsUpdated event, subscribed in the constructor and removed
 * in Dispose. Callers refresh weapon cycling and the held item through UpdateWeapons and
 * UpdateSelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.ViewModels;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items; 
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class SelectedItemViewModel : AScreenshotModeAware, ISelectedItemViewModel
    {
        /// <summary>
        /// Status id read from stacks as their remaining count, both for consumable uses and for
        /// weapon ammo.
        /// </summary>
        private const int ConditionStatusId = 262145;

        /// <summary>
        /// Holds the ammo bindings to the held weapon; Bind clears it before binding again and
        /// Dispose releases it.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();

        private readonly CurrentSelectedItemComponent mCurrentSelectedItemComponent;

        private readonly Entity mEntity;
        private readonly IEquipmentSystem mEquipmentSystem;
        private readonly IInventorySystem mInventorySystem;
        private readonly ObservableInt mCurrentAmmo = new ObservableInt(0);
        private readonly ObservableVariable<Entity> mCurrentItem = new ObservableVariable<Entity>(null);
        private readonly ObservableVariable<Entity> mCurrentDecoyItem = new ObservableVariable<Entity>(null);
        private readonly ObservableCollection<Entity> mItems = new ObservableCollection<Entity>(new List<Entity>());

        private readonly ObservableInt mMaxAmmo = new ObservableInt(0);
        private readonly ObservableInt mAvailableAmmoInInventory = new ObservableInt(0);
        private readonly IObservableVariable<bool> mCanCycle = new ObservableBool(false);

        private readonly ObservableCollection<Entity> mTargetEntities = new ObservableCollection<Entity>(new List<Entity>());
        private readonly ObservableBool mTargetsUpdated = new ObservableBool(false);
        /// <summary>
        /// Shared empty result used when the skill is missing or hides its target list, so the
        /// visible target list ends up cleared.
        /// </summary>
        private static readonly IEnumerable<Entity> sEmptyList = new List<Entity>();
        private SkillTargetResults<IGenericVisualEntity> mResults = new SkillTargetResults<IGenericVisualEntity>();
        /// <summary>
        /// Entities that appeared in the target list on the most recent filled update and were not
        /// in it before.
        /// </summary>
        private HashSet<Entity> mNewTargets = new HashSet<Entity>();
        private ISelection mSelection;

        public SelectedItemViewModel(IVisualEntity character, IGameworldInstance gameworldInstance, ISelection selection)
        {
            this.mEntity = character.Entity;
            this.mEquipmentSystem = gameworldInstance.MetaSystemsContext.EquipmentSystem;
            this.mInventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;
            this.mCurrentSelectedItemComponent = character.Entity.GetComponent<CurrentSelectedItemComponent>();

            this.mCurrentItem.Value = this.mCurrentSelectedItemComponent.Entity;
            this.mCanCycle.Value = false;
            this.mSelection = selection;
            // The handler stays registered until Dispose is called.
            this.mSelection.Targets.OnTargetsUpdated += OnTargetsUpdated;

            this.Bind();
        }

        private void OnTargetsUpdated(object sender, EventArgs e)
        {
            var targetsUpdatedEvent = e as Client.Selection.Targets.TargetsUpdatedEventArgs;
            // Updates arriving while another character is the selection's active one are ignored.
            if (this.mEntity == mSelection.ActiveEntity.Entity)
            {
                var newTargets = sEmptyList;
                if (targetsUpdatedEvent.Skill != null && !targetsUpdatedEvent.Skill.Activity.VisualizationFlags.HideTargetList)
                {
                    var oldTargets = this.mTargetEntities;
                    this.mResults = mSelection.Targets.Results;
                    newTargets = FilterTargets(this.mResults);
                    // Computed before the list is cleared: if the old list held A and B and the
                    // new filtered targets are B and C, only C counts as new. When the skill is
                    // missing or hides its target list, this set and the stored results keep their
                    // previous values.
                    this.mNewTargets = new HashSet<Entity>(newTargets.Except(oldTargets));
                }
                this.mTargetEntities.Clear();
                this.mTargetEntities.AddMany(newTargets);
                // Setting false then true makes the value change on every update, so listeners see
                // a change even when it was already true.
                this.mTargetsUpdated.Value = false;
                this.mTargetsUpdated.Value = true;
            }
        }

        public bool IsNewSuccessfullTarget(IGenericVisualEntity visualEntity)
        {
            var isnew = this.mNewTargets.Contains(visualEntity.Entity);
            var success = this.mResults.Successful.ContainsKey(visualEntity);
            // A target counts only if it was new in the last update and also appears among the
            // successful results.
            return isnew && success;
        }
  
        private IEnumerable<Entity> FilterTargets(SkillTargetResults<IGenericVisualEntity> results)
        {
            // The hash set drops duplicate entities, then entities lacking health and
            // consciousness states are removed.
            var targetEntities = new HashSet<Entity>(results.Successful.Select(p => p.Key.Entity));
            targetEntities.RemoveWhere(p => !p.HasHealthAndConsciousnessStates());
            return targetEntities;
        }

        public void Dispose()
        {
            this.mBindingRepository.Dispose();
            this.mSelection.Targets.OnTargetsUpdated -= OnTargetsUpdated;
        }

        public void UpdateWeapons()
        {
            this.mItems.Clear();
            var weapons = mEquipmentSystem.GetEquippableHandWeaponItems(mEntity);
            var currentSelectedItem = mEquipmentSystem.GetCurrentSelectedItem(this.mEntity);
            // Cycling is allowed with two or more equippable hand weapons, or with exactly one
            // when nothing is currently selected; one weapon already selected, or none at all,
            // gives false.
            if (weapons.Count > 1)
            {
                this.mCanCycle.Value = true;
            }
            else
            {
                this.mCanCycle.Value = currentSelectedItem == null && weapons.Count > 0;
            }
            UpdateAvailableAmmoInInventory();
        }

        private void UpdateAvailableAmmoInInventory()
        {
            // Consumables count remaining uses over the stacks GetItemsById returns for the held
            // item's template in the character's slots; weapons count ammo stacks of their
            // caliber. With stacks at 3 and 2.7 the consumable path casts each stack and gives 5,
            // and the weapon path sums 5.7 and casts once, also 5; with 2.5 and 2.5 they give 4
            // and 5.
            int ammoCount = 0;
            if(mCurrentItem == null)
            {
                return;
            }
            // Only items whose inventory type is Item take the consumable path; anything else,
            // including no held item, falls to the weapon path, which leaves the count at 0 when
            // there is no weapon definition.
            bool IsConsumableItem = false;
            InventoryItemTypeComponent itemType;
            if (mCurrentItem.Value != null && mCurrentItem.Value.TryGetComponent(out itemType))
            {
                IsConsumableItem = (itemType.Type == InventoryItemType.Item);
            }
            if (IsConsumableItem)
            {
                SlotsComponent slotsComp;
                TemplateReferenceComponent templateReference;
                if (mEntity.TryGetComponent(out slotsComp) && mCurrentItem.Value.TryGetComponent(out templateReference))
                {
                    foreach (Entity itemStack in mInventorySystem.GetItemsById(templateReference.Reference, slotsComp).ToList())
                    {
                        float numRemainingUses = itemStack.GetStatusValueOrDefault(ConditionStatusId, 0);
                        ammoCount += (int)numRemainingUses;
                    }
                }
            }
            else
            {
                WeaponDefinitionComponent weaponDefinition;
                if (mCurrentItem.Value != null && mCurrentItem.Value.TryGetComponent(out weaponDefinition))
                {
                    var caliber = weaponDefinition.Caliber;

                    ammoCount = (int)this.mEntity.GetAmmoStacks(caliber).Sum(ammoStack => ammoStack.GetStatusValueOrDefault(ConditionStatusId, 0));
                }
            }

            this.mAvailableAmmoInInventory.Value = ammoCount;
        }


        public IObservableCollection<Entity> Targets
        {
            get { return this.mTargetEntities; }
        }

        public IObservableValue<bool> TargetsUpdated
        {
            get { return this.mTargetsUpdated; }
        }

        public ActivityEvaluationResult GetTargetResult(IGenericVisualEntity entity)
        {
            ActivityEvaluationResult result;
            // Returns null for entities absent from the latest results, including before any
            // target update has arrived.
            if (this.mResults.All.TryGetValue(entity, out result))
            {
                return result;
            }

            return null;
        }

        public void UpdateSelectedItem()
        {
            // Rebinds only when the component's entity differs from the last one seen, so repeated
            // calls with the same item keep the existing bindings.
            if (this.mCurrentItem.Value != this.mCurrentSelectedItemComponent.Entity)
            {
                this.mCurrentItem.Value = this.mCurrentSelectedItemComponent.Entity;
                this.Bind();
            }
        }

        public void SetDecoyItem(Entity item)
        {
            this.mCurrentDecoyItem.Value = item;
        }

        public IObservableValue<bool> CanCycle
        {
            get { return mCanCycle; }
        }

        public IObservableValue<Entity> CurrentItem
        {
            get { return this.mCurrentItem; }
        }

        public IObservableValue<Entity> CurrentDecoyItem
        {
            get { return this.mCurrentDecoyItem; }
        }

        public IObservableValue<int> AvailableAmmoInInventory
        {
            get { return mAvailableAmmoInInventory; }
        }

        public IObservableValue<int> MaxAmmo
        {
            get { return this.mMaxAmmo; }
        }

        public IObservableValue<int> CurrentAmmo
        {
            get { return this.mCurrentAmmo; }
        }

        private void Bind()
        {
            this.mBindingRepository.Clear();
            this.mCurrentAmmo.Value = 0;
            this.mMaxAmmo.Value = 0;
            // Ammo values stay at 0, and Initialize is skipped, when nothing is held; a held item
            // without a weapon visual state also leaves them at 0.
            if (this.mCurrentSelectedItemComponent.Entity != null)
            {
                WeaponVisualStateComponent weaponVisualState;
                if (this.mCurrentSelectedItemComponent.Entity.TryGetComponent(out weaponVisualState))
                {
                    // Both bindings recount inventory ammo as well, so the inventory total is
                    // refreshed whenever the weapon's current or maximum ammo changes.
                    this.mBindingRepository.Bind(weaponVisualState.CurrentAmmo, value =>
                    {
                        this.mCurrentAmmo.Value = value;
                        UpdateAvailableAmmoInInventory();
                    });
                    this.mBindingRepository.Bind(weaponVisualState.MaxAmmo, value =>
                    {
                        this.mMaxAmmo.Value = value;
                        UpdateAvailableAmmoInInventory();
                    });
                }

                this.mBindingRepository.Initialize();
            }
        }
    }
}
