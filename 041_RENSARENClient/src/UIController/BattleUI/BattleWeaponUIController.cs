/*
 * Drives the battle weapon panel for the active selected entity. When the active entity changes,
 * the shared BindingRepository is rebound to that entity's selected item view model: ammo counts,
 * current item, cycle availability together with busy state, and the decoy item. Item changes flow
 * into OnItemChanged, which fills in name, icon, ammo icon, damage and penetration, then rebinds
 * durability through the separate mItemBindings repository. With no item selected, the panel looks
 * up a skill tagged "Melee" and shows either a bare-hand state or the equipped item that grants
 * it, taking damage from a dry run of that skill's activity. The button cycles to the next
 * equippable item; visibility also depends on remaining standard actions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.UnityCommons.Input;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using static System.String;

namespace RENSAREN.Client.UIController.BattleUI
{
    [IgnoreForCoverage]
    public class BattleWeaponUIController : AnUIController
    {
        /// <summary>
        /// Loads every sprite the panel shows at runtime: durability, item and ammo icons.
        /// </summary>
        private  readonly LocalResourceLoader mLocalResourceLoader = new LocalResourceLoader();

        private readonly ISelection mSelection;

        private readonly IGameworldInstance mGameworldInstance;

        private readonly Sprite mMeleeIcon;

        private readonly WeaponPanelView mWeaponPanelView;

        /// <summary>
        /// Glyph binding for the cycle-weapons input action; released in Dispose.
        /// </summary>
        private readonly IDisposable mGlyphBinding;

        /// <summary>
        /// Kept apart from the base BindingRepository so that rebinding durability on every item
        /// change does not clear the entity-level bindings made in OnActiveEntityChanged.
        /// </summary>
        private readonly BindingRepository mItemBindings = new BindingRepository();

        private readonly IVisualEntityRegistry mRegistry;

        private readonly Sprite mNormalButtonSprite;

        public BattleWeaponUIController(WeaponPanelView weaponPanelView, ISelection selection, IGameworldInstance gameworldInstance, IInputManager inputManager, IVisualEntityRegistry visualEntityRegistry)
            : base(weaponPanelView.gameObject)
        {
            mWeaponPanelView = weaponPanelView;
            mRegistry = visualEntityRegistry;

            mSelection = selection;
            mGameworldInstance = gameworldInstance;
            mMeleeIcon = mLocalResourceLoader.LoadResource<Sprite>("UI/Textures/Items/Item_Special_Unarmed_01");

            // The panel starts hidden and blank until the first active entity change fills it.
            mWeaponPanelView.gameObject.SetActive(false);
            mWeaponPanelView.AmmoIcon.gameObject.SetActive(false);
            mWeaponPanelView.AmmoText.Text = "";
            mWeaponPanelView.DMGIconText.Text = "";
            mWeaponPanelView.DMGText.Text = "";
            mWeaponPanelView.DurabilityIcon.gameObject.SetActive(false);
            mWeaponPanelView.ItemName.Text = "";
            SetItemIcon(mWeaponPanelView.ItemIcon, "");
            SetItemIcon(mWeaponPanelView.ItemIconTwoSlot, "");
            mNormalButtonSprite = mWeaponPanelView.gameObject.GetComponent<Image>().sprite;
            // Unsubscribed in Dispose; this handler is the only place the item bindings are built.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;

            mGlyphBinding = inputManager.Glyphs.Bind(UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.BattleModeInteraction_CycleWeapons0, mWeaponPanelView.Anchor_TopRight));
        }

        private void OnPointerClickEvent()
        {
            if (mSelection != null)
            {
                mSelection.NextEquippableItem();
            }

            // This runs even when mSelection is null, so every click clears the selected UI
            // element.
            UnityEventSystem.Instance.SetSelectedUIElement(null);
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            if (mSelection.ActiveEntity.VisualEntity != null)
            {
                // Drops the previous entity's bindings before the new entity's view model is
                // bound.
                BindingRepository.Clear();
                IVisualEntity visualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;
                // If the visual entity is not an IVisualEntity, no bindings are made, but the
                // click listener and visibility logic below still run.
                if (visualEntity != null)
                {
                    ISelectedItemViewModel itemViewModel = visualEntity.SelectedItemViewModel;
                    BindingRepository.MultiValue(itemViewModel.MaxAmmo, itemViewModel.CurrentAmmo, itemViewModel.AvailableAmmoInInventory, DisplayCurrentAmmo);
                    BindingRepository.Bind(itemViewModel.CurrentItem, OnItemChanged);
                    BindingRepository.MultiValue(visualEntity.SelectedItemViewModel.CanCycle, mSelection.IsBusy, EnableSkillCycleButtons);
                    BindingRepository.Bind(itemViewModel.CurrentDecoyItem, OnCurrentItemDecoyChanged);
                }

                // Removing the listener before adding it keeps exactly one listener across
                // repeated entity changes, so one click cycles exactly once.
                mWeaponPanelView.Button.onClick.RemoveListener(OnPointerClickEvent);
                mWeaponPanelView.Button.onClick.AddListener(OnPointerClickEvent);

                BindingRepository.Initialize();
                // The action check looks at any controlled entity, not only the active one, while
                // the dead or unconscious check applies to the active entity.
                if (IsControllerActive && !mSelection.ActiveEntity.Entity.IsAgentDeadOrUnconscious() && mSelection.HasAnyOfMyControlledEntitiesStandardActionsLeft())
                {
                    mWeaponPanelView.gameObject.SetActive(true);
                }
                else
                {
                    mWeaponPanelView.gameObject.SetActive(false);
                }
            }
            else
            {
                // Without a visual entity the old bindings are not cleared; only the panel is
                // hidden.
                mWeaponPanelView.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the real current item of the active visual entity. It returns null when there is
        /// no IVisualEntity or no item view model, which OnItemChanged then treats as unarmed.
        /// </summary>
        private Entity GetCurrentSelectedItem()
        {
            IVisualEntity visualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;
            if (visualEntity != null)
            {
                ISelectedItemViewModel itemViewModel = visualEntity.SelectedItemViewModel;
                if (itemViewModel != null)
                {
                    return itemViewModel.CurrentItem.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// A non-null decoy overrides what is shown; a cleared decoy falls back to the actual
        /// current item.
        /// </summary>
        private void OnCurrentItemDecoyChanged(Entity item)
        {
            if (item != null)
            {
                OnItemChanged(item);
            }
            else
            {
                OnItemChanged(GetCurrentSelectedItem());
            }
        }

        /// <summary>
        /// The previous durability binding is always cleared, so a null item, or an item with no
        /// registered visual inventory entity, ends with no durability binding.
        /// </summary>
        private void BindItem(Entity item)
        {
            mItemBindings.Clear();

            if (item != null)
            {
                IVisualInventoryItemEntity visualItem = mRegistry.Get<IVisualInventoryItemEntity>(item.Id);
                if (visualItem != null)
                {
                    mItemBindings.Bind(visualItem.ItemViewModel.DurabilityIconPath, SetDurability);
                }
            }

            mItemBindings.Initialize();
        }

        /// <summary>
        /// A maxAmmo of 0 marks an item without ammo: the text is blanked and the icon disabled.
        /// Otherwise, with max 6 and current 2, the text reads "2/6".
        /// </summary>
        private void DisplayCurrentAmmo(int maxAmmo, int currentAmmo, int availalbeInventoryAmmo)
        {
            if (maxAmmo == 0)
            {
                mWeaponPanelView.AmmoText.Text = "";
                mWeaponPanelView.AmmoIcon.enabled = false;
            }
            else
            {
                mWeaponPanelView.AmmoText.Text = $"{currentAmmo}/{maxAmmo}";
                mWeaponPanelView.AmmoIcon.enabled = true;
            }
        }

        private void OnItemChanged(Entity item)
        {
            // With no active entity, nothing on the panel changes.
            Entity executingEntity = mSelection.ActiveEntity.Entity;
            if (executingEntity != null)
            {
                if (item == null)
                {
                    // Without an item, the first available skill in the current loadout that
                    // carries the "Melee" tag decides what is shown.
                    var meleeSkill = mSelection.ActiveEntity.GetCurrentSkillLoadout().AvailableSkills.FirstOrDefault(skill => skill.Tags.Contains("Melee"));
                    // No melee skill: the panel shows the NoItem marker and blank fields. The
                    // early return also skips the cycle button refresh and the durability reset
                    // below.
                    if (meleeSkill == null)
                    {
                        SetItemIcon(mWeaponPanelView.ItemIcon, "");
                        mWeaponPanelView.ItemName.Text = "";
                        mWeaponPanelView.NoItem.gameObject.SetActive(true);
                        mWeaponPanelView.AmmoText.Text = "";
                        mWeaponPanelView.AmmoIcon.enabled = false;
                        return;
                    }
                    else
                    {
                        // Yields the entity itself unless an equipped or selected item grants this
                        // skill's activity.
                        Entity testExecutionEntity = ExecutingEntity(meleeSkill.Activity, executingEntity);
                        // Same entity means the melee skill is innate, so the panel shows the
                        // NoItem state, and damage still comes from a dry run.
                        if (testExecutionEntity == executingEntity)
                        {
                            SetItemIcon(mWeaponPanelView.ItemIcon, "");
                            mWeaponPanelView.ItemName.Text = "";
                            mWeaponPanelView.NoItem.gameObject.SetActive(true);
                            mWeaponPanelView.AmmoText.Text = "";
                            mWeaponPanelView.AmmoIcon.enabled = false;

                            UpdateDamageForMelee(testExecutionEntity, meleeSkill);
                        }
                        else
                        {
                            // An item grants the melee skill; it is displayed and also used for the
                            // durability binding below.
                            item = testExecutionEntity;
                            mWeaponPanelView.ItemName.Text = "";
                            mWeaponPanelView.NoItem.gameObject.SetActive(false);
                            UpdateItemName(item);
                            UpdateItemIcon(item);
                            UpdateDamageForMelee(testExecutionEntity, meleeSkill);
                        }
                    }
                }
                else
                {
                    WeaponDefinitionComponent weaponDefinition;

                    // Extra damage from the wielder, added only for melee weapons.
                    float addMinDamage = 0;
                    float addMaxDamage = 0;

                    item.TryGetComponent(out weaponDefinition);
                    // The null-conditional makes items without a weapon definition skip the bonus.
                    // For example, a melee weapon with 3–5 damage whose wielder has minimum 1 and
                    // maximum 2 displays "4-7".
                    if (weaponDefinition?.WeaponType == GameLogicIDs.WeaponTypes.MeleeWeapon)
                    {
                        var handEffects = executingEntity.GetComponent<StatusValueContainer>();
                        if (handEffects != null)
                        {
                            addMinDamage += handEffects.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.DamageMinimum);
                            addMaxDamage += handEffects.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.DamageMaximum);
                        }
                    }

                    UpdateItemName(item);
                    UpdateItemIcon(item);
                    UpdateAmmoIcon(item);
                    UpdateDamageForWeapon(item, addMinDamage, addMaxDamage);
                    UpdatePenetrationValue(item);
                }

                // Re-applies the cycle button state with current values, because OnItemChanged can
                // run outside the CanCycle/IsBusy binding.
                IVisualEntity visualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;
                if (visualEntity != null)
                {
                    EnableSkillCycleButtons(visualEntity.SelectedItemViewModel.CanCycle.Value, mSelection.IsBusy.Value);
                }

                // Durability is hidden before rebinding, so it stays hidden unless the new item's
                // binding supplies a path.
                SetDurability("");
                BindItem(item);
            }
        }

        private void UpdatePenetrationValue(Entity entity)
        {
            // The armor-piercing value is negated and truncated to int: -2.7 displays as 2. A
            // result of 0 hides both the image and the text.
            int penetrationValue = (int)(-entity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.ArmorPiercing));

            if (penetrationValue != 0)
            {
                mWeaponPanelView.PenImage.gameObject.SetActive(true);
                mWeaponPanelView.PenText.Text = penetrationValue.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                mWeaponPanelView.PenImage.gameObject.SetActive(false);
                mWeaponPanelView.PenText.Text = "";
            }
        }

        /// <summary>
        /// Computes melee damage by dry-running the skill's activity with its stored configuration
        /// at the active entity's grid position. Damage is then read from the result's executing
        /// entity. If there is no position component or no result, or either damage value is
        /// missing (-1), the damage texts keep their previous contents.
        /// </summary>
        private void UpdateDamageForMelee(Entity entity, SkillDefinition skillDefinition)
        {
            IPositionComponent positionComponent;

            if (!mSelection.ActiveEntity.Entity.TryGetComponent(out positionComponent))
            {
                return;
            }

            int activityConfigurationId = skillDefinition.SkillConfigurationSelection.GetStoredConfig(skillDefinition, 
                mSelection.ActiveEntity.Entity);
            ITriggerActivityContext activityContext =
                mGameworldInstance.SkillSystem.GetSkillConfigurationActivityContext(skillDefinition.Activity.Id,
                    activityConfigurationId);

            ActivityEvaluationResult evaluationResult =
                mGameworldInstance.ActivityDryRunner.DryRunActivity(skillDefinition.Activity.Id,
                    activityContext, entity, positionComponent.GridPosition, 
                    mSelection.ActiveEntity.Entity, null, 0);
            if (evaluationResult != null)
            {
                float minDamage = evaluationResult.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.DamageMinimum, -1f);
                float maxDamage = evaluationResult.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.DamageMaximum, -1f);
                if (minDamage == -1f || maxDamage == -1f)
                {
                    return;
                }

                // Equal bounds show a single number, for example "4"; otherwise a range such as
                // "3-6".
                if (minDamage == maxDamage)
                {
                    mWeaponPanelView.DMGText.Text = $"{minDamage}";
                }
                else
                {
                    mWeaponPanelView.DMGText.Text = $"{minDamage}-{maxDamage}";
                }

                mWeaponPanelView.DMGIconText.Text = LocalizationManager.Translate("Misc.DMG");
            }
        }

        private void UpdateDamageForWeapon(Entity entity, float addMinDamage, float addMaxDamage)
        {
            // -1 is the default for a missing value. The check below is made after the bonuses are
            // added, so it tests the summed values.
            float minDamage = entity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.DamageMinimum, -1f);
            float maxDamage = entity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.DamageMaximum, -1f);

            minDamage += addMinDamage;
            maxDamage += addMaxDamage;

            // Either sum equal to -1 clears both the damage text and its label.
            if (minDamage == -1f || maxDamage == -1f)
            {
                mWeaponPanelView.DMGText.Text = "";
                mWeaponPanelView.DMGIconText.Text = "";
                return;
            }

            if (minDamage == maxDamage)
            {
                mWeaponPanelView.DMGText.Text = $"{minDamage}";
            }
            else
            {
                mWeaponPanelView.DMGText.Text = $"{minDamage}-{maxDamage}";
            }

            mWeaponPanelView.DMGIconText.Text = LocalizationManager.Translate("Misc.DMG");
        }

        /// <summary>
        /// An empty or null path hides the durability icon. Otherwise the sprite is loaded from the
        /// path and shown.
        /// </summary>
        private void SetDurability(string durabilityPath)
        {
            if (!IsNullOrEmpty(durabilityPath))
            {
                mWeaponPanelView.DurabilityIcon.sprite = mLocalResourceLoader.LoadResource<Sprite>(durabilityPath);
                mWeaponPanelView.DurabilityIcon.gameObject.SetActive(true);
            }
            else
            {
                mWeaponPanelView.DurabilityIcon.gameObject.SetActive(false);
            }
        }

        private void UpdateItemIcon(Entity executingEntity)
        {
            // Both icon variants are hidden first. Without an ItemInfoComponent they stay hidden
            // and the NoItem marker is left unchanged.
            mWeaponPanelView.ItemIcon.gameObject.SetActive(false);
            mWeaponPanelView.ItemIconTwoSlot.gameObject.SetActive(false);
            ItemInfoComponent itemInfoComponent;
            if (executingEntity.TryGetComponent(out itemInfoComponent))
            {
                // Two-slot items use the wider icon image; all others use the normal one.
                Image image = itemInfoComponent.IsTwoSlot ? mWeaponPanelView.ItemIconTwoSlot : mWeaponPanelView.ItemIcon;

                mWeaponPanelView.NoItem.gameObject.SetActive(false);

                SetItemIcon(image, itemInfoComponent.GameIconPath);
            }
        }

        /// <summary>
        /// Ensures only the given image of the two icon variants is visible.
        /// </summary>
        private void SetItemIcon(Image image, Sprite sprite)
        {
            mWeaponPanelView.ItemIcon.gameObject.SetActive(false);
            mWeaponPanelView.ItemIconTwoSlot.gameObject.SetActive(false);
            image.sprite = sprite;
            image.gameObject.SetActive(true);
        }

        private void SetItemIcon(Image image, string path)
        {
            // An empty path clears the sprite and leaves both variants hidden. The constructor
            // uses this to blank both icons.
            if (IsNullOrEmpty(path))
            {
                SetItemIcon(image, (Sprite)null);
                image.gameObject.SetActive(false);
                return;
            }

            Sprite loadedSprite = mLocalResourceLoader.LoadResource<Sprite>(path);
            SetItemIcon(image, loadedSprite);
        }

        /// <summary>
        /// Without a NameComponent the name text is left unchanged; the melee branch blanks it
        /// beforehand.
        /// </summary>
        private void UpdateItemName(Entity weapon)
        {
            NameComponent nameComponent;
            if (weapon.TryGetComponent(out nameComponent))
            {
                mWeaponPanelView.ItemName.Text = LocalizationManager.Translate(nameComponent.Name);
            }
        }

        private void UpdateAmmoIcon(Entity weapon)
        {
            LoadAmmoIconFromWeaponDefinition(weapon);
        }

        /// <summary>
        /// The weapon's caliber is used as a template id in the static entity definitions. A weapon
        /// with no weapon definition leaves the ammo icon untouched.
        /// </summary>
        private void LoadAmmoIconFromWeaponDefinition(Entity weapon)
        {
            WeaponDefinitionComponent weaponDefinition;
            if (weapon.TryGetComponent(out weaponDefinition))
            {
                int caliber = weaponDefinition.Caliber;
                LoadAmmoIconFromCalibre(caliber);
            }
        }

        private void LoadAmmoIconFromCalibre(int caliber)
        {
            EntityTemplate template;
            // A missing template or one without item info clears the sprite but does not change
            // the icon's active state.
            if (mGameworldInstance.StaticData.GameData.EntityDefinitions.TryGetTemplate(caliber, out template))
            {
                if (template.HasComponent<ItemInfoComponent>())
                {
                    SetAmmoIconFromItemInfo(template);
                }
                else
                {
                    mWeaponPanelView.AmmoIcon.sprite = null;
                }
            }
            else
            {
                mWeaponPanelView.AmmoIcon.sprite = null;
            }
        }

        /// <summary>
        /// The caliber template's icon path only decides whether the icon is visible. When visible,
        /// the sprite is always the generic inventory ammo texture.
        /// </summary>
        private void SetAmmoIconFromItemInfo(EntityTemplate caliberTemplate)
        {
            if (IsNullOrEmpty(caliberTemplate.GetComponent<ItemInfoComponent>().GameIconPath))
            {
                mWeaponPanelView.AmmoIcon.sprite = null;
                mWeaponPanelView.AmmoIcon.gameObject.SetActive(false);
            }
            else
            {
                mWeaponPanelView.AmmoIcon.sprite = mLocalResourceLoader.LoadResource<Sprite>("UI/Textures/Inventory/IconAmmo");
                mWeaponPanelView.AmmoIcon.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The cycle button is interactable only when cycling is possible and the selection is not
        /// busy. With no active entity the call is ignored and the previous state stays.
        /// </summary>
        private void EnableSkillCycleButtons(bool canCycle, bool isBusy)
        {
            if (mSelection.ActiveEntity.Entity != null)
            {
                SetInteractable(canCycle && !isBusy);
            }
        }

        public override void Dispose()
        {
            // Releases the glyph, the entity change subscription and the durability bindings
            // before the base class disposes the shared repository.
            mGlyphBinding.Dispose();
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mItemBindings.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Finds the entity that would execute the activity. Every item in every slot is scanned
        /// and the last one whose inventory skills contain the activity id wins. A selected item
        /// whose selected-item skills contain the id then overrides that. If neither matches, the
        /// source entity itself is returned.
        /// </summary>
        private static Entity ExecutingEntity(Activity activity, Entity sourceEntity)
        {
            Entity resultingEntity = sourceEntity;

            SlotsComponent slots;
            if (sourceEntity.TryGetComponent(out slots))
            {
                foreach (var keyValuePair in slots.Slots)
                {
                    List<Entity> items = keyValuePair.Value.Items;
                    foreach (Entity item in items)
                    {
                        Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.InventorySkillComponent inventorySkill;
                        if (item.TryGetComponent(out inventorySkill))
                        {
                            if (inventorySkill.Skills.Contains(activity.Id))
                            {
                                resultingEntity = item;
                            }
                        }
                    }
                }
            }

            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.SelectedItemSkillComponent selectedItemSkill;
            CurrentSelectedItemComponent currentSelectedItem;
            if (sourceEntity.TryGetComponent(out currentSelectedItem))
            {
                if (currentSelectedItem.Entity != null)
                {
                    if (currentSelectedItem.Entity.TryGetComponent(out selectedItemSkill))
                    {
                        if (selectedItemSkill.Skills.Contains(activity.Id))
                        {
                            resultingEntity = currentSelectedItem.Entity;
                        }
                    }
                }
            }

            return resultingEntity;
        }

        public override void Show(bool active)
        {
            // Hiding always goes through, regardless of remaining actions.
            if (!active)
            {
                base.Show(false);
                return;
            }

            // if current entity player cannot do anything, do not show
            if (mSelection.HasAnyOfMyControlledEntitiesStandardActionsLeft())
            {
                // If no controlled entity has standard actions left, a show request is ignored and
                // the current state is kept.
                base.Show(true);
            }
        }
    }
}
