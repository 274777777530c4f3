/*
 * Drives the shared header part of an item tooltip. For weapons, the constructor appends a
 * translated weapon-type label to the title. Bind then subscribes handlers for the durability
 * icon, state and fill, the modified marker, the item's skills, modification texts and skill cost
 * modifications. Skill views are tracked by skill id in mSkillViews so that cost modifications can
 * recolor them. For the collection bindings, the add handlers create entries and return them, and
 * the remove handlers receive those entries back to destroy. Dispose releases only the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using RENSAREN.UnityCommons.ResourceLoading;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using UnityEngine.UI;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using RENSAREN.Client.Visualization.Effects;
using Dalvevio.Events;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemMainDefault : IDisposable
    {
        private readonly IInventoryItemViewModel mViewModel;
        private readonly BindingRepository mBindings;
        private readonly ItemInfoPanelView mView;

        /// <summary>
        /// Loads skill icons and durability icons by resource path.
        /// </summary>
        private readonly LocalResourceLoader mLocalResourceLoader;
        private readonly ISelection mSelection;
        private readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Skill entry views keyed by skill id: filled by OnSkillAdded, emptied by OnSkillRemoved,
        /// and read by UpdateSkillColor.
        /// </summary>
        private readonly Dictionary<int, ItemInfoSkillEntryView> mSkillViews = new Dictionary<int, ItemInfoSkillEntryView>();

        public ItemMainDefault(ItemInfoPanelView view, IInventoryItemViewModel viewModel, IGameworldInstance instance, ISelection selection)
        {
            mGameworldInstance = instance;
            mSelection = selection;
            mView = view;
            mViewModel = viewModel;
            mBindings = new BindingRepository();
            mLocalResourceLoader = new LocalResourceLoader();


            WeaponDefinitionComponent weaponDefinition;
            viewModel.Entity.TryGetComponent<WeaponDefinitionComponent>(out weaponDefinition);

            // Only entities with a weapon definition get a type suffix. A weapon type id not
            // listed below leaves the label empty, which gives a suffix of " ()".
            if (weaponDefinition != null)
            {
                var weaponTypeText = "";
                switch (weaponDefinition.WeaponType)
                {
                    case 2818050:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.Melee");
                        break;
                    case 2818051:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.Pistol");
                        break;
                    case 2818053:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.Shotgun");
                        break;
                    case 2818054:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.SMG");
                        break;
                    case 2818049:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.LMG");
                        break;
                    case 2818048:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.AssaultRifle");
                        break;
                    case 2818052:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.Sniper");
                        break;
                    case 2818055:
                        weaponTypeText = LocalizationManager.Translate("WeaponType.Special");
                        break;
                }
                // The rich-text size tag renders the suffix at 60% of the title size, so a pistol
                // shows a smaller "(Pistol)" after its name, using the translated text.
                view.Title.Text += string.Format("<size=60%> ({0})", weaponTypeText);
            }

            Bind();
        }

        public void Dispose()
        {
            mBindings.Dispose();
        }

        private void Bind()
        {
            mBindings.Clear();

            mBindings.Bind<string>(mViewModel.DurabilityIconPath, UpdateDurabilityIcon);
            mBindings.Bind<int>(mViewModel.DurabilityState, UpdateDurabilityState);
            mBindings.Bind<float>(mViewModel.Durability, UpdateDurabilityValue);
            mBindings.Bind<bool>(mViewModel.HasModifications, UpdateHasModifications);

            mBindings.BindHierarchical(mViewModel.SelectedItemSkills, OnSkillAdded, OnSkillRemoved);

            mBindings.BindHierarchical(mViewModel.ModificationText, OnModificationTextAdded, OnModificationTextRemoved);

            mBindings.BindHierarchical(mViewModel.SkillCostModifications, OnSkillCostModificationAdded, OnSkillCostModificationRemoved);

            mBindings.Initialize();

            // Forces an immediate layout pass after binding so the panel size reflects the entries
            // that exist at this point.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mView.gameObject.GetComponent<RectTransform>());
        }

        private void UpdateHasModifications(bool hasModifications)
        {
            if (hasModifications == true)
            {
                mView.ModText.Text = "+";
            }
            else
            {
                mView.ModText.Text = "";
            }
        }

        private void OnSkillCostModificationRemoved(SkillCostModification modification)
        {
            UpdateSkillColor(modification);
        }

        private void OnSkillCostModificationAdded(SkillCostModification modification, BindingRepository bindingRepository)
        {
            UpdateSkillColor(modification);
        }

        /// <summary>
        /// Colors a skill's icon and cost text as buffed when a view exists for that skill id and
        /// the modification carries a modifier. A modification whose skill has no view, or whose
        /// modifier is null, changes nothing.
        /// </summary>
        private void UpdateSkillColor(SkillCostModification modification)
        {
            ItemInfoSkillEntryView skillView;
            if (mSkillViews.TryGetValue(modification.SkillId, out skillView))
            {
                if (modification.Modifier != null)
                {
                    var color = ColorManager.Get(ColorManager.Scheme.ItemInfoBuffedStat);
                    skillView.SkillIcon.color = color;
                    skillView.SkillCosts.Color = color;
                }
            }
        }

        /// <summary>
        /// Creates one entry per text key and returns them as a list, which
        /// OnModificationTextRemoved later receives for the same component. The rage color is
        /// checked before the bonus or malus choice, so a rage bonus keeps the "+ " prefix but
        /// takes the rage color.
        /// </summary>
        private List<ItemInfoModificationEntryView> OnModificationTextAdded(ModificationTextComponent component, BindingRepository bindingRepository)
        {
            var returnObject = new List<ItemInfoModificationEntryView>();

            foreach (var txt in component.Text)
            {
                var modificationEntryView = new ItemInfoModificationEntryView();

                var prefix = component.IsBonus ? "+ " : "- ";
                modificationEntryView.Text.Text = prefix + LocalizationManager.Translate(txt);

                var color = component.IsRage ? ColorManager.Scheme.ItemInfoRageText : (component.IsBonus ? ColorManager.Scheme.ItemInfoBonusText : ColorManager.Scheme.ItemInfoMalusText);
                modificationEntryView.Text.Color = ColorManager.Get(color);

                modificationEntryView.gameObject.transform.SetParent(mView.ModificationGroup, false);

                returnObject.Add(modificationEntryView);
            }

            // Rebuilds only the modification group immediately, so the new entries are laid out at
            // once.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mView.ModificationGroup);

            return returnObject;
        }

        private void OnModificationTextRemoved(ModificationTextComponent component, List<ItemInfoModificationEntryView> views)
        {
            foreach (var view in views)
            {
                // Unity's Destroy takes effect at the end of the frame, so detaching first takes
                // the entry out of the group's layout right away.
                view.gameObject.transform.SetParent(null);
                UnityEngine.Object.Destroy(view.gameObject);
            }
        }

        /// <summary>
        /// The view may be null, matching OnSkillAdded's null result for an unknown skill or a
        /// missing inventory entity.
        /// </summary>
        private void OnSkillRemoved(int skillId, ItemInfoSkillEntryView view)
        {
            mSkillViews.Remove(skillId);

            if (view != null)
            {
                view.gameObject.transform.SetParent(null);

                UnityEngine.Object.Destroy(view.gameObject);
            }
        }

        /// <summary>
        /// Builds a skill entry with the skill's icon and its base action-point cost, found by a
        /// dry-run evaluation for the selected character. Returns null and creates nothing when the
        /// skill id is not in the static data or no inventory entity is available.
        /// </summary>
        private ItemInfoSkillEntryView OnSkillAdded(int skillId, BindingRepository repository)
        {
            SkillDefinition skill;
            if (mGameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out skill))
            {
                var owner = mViewModel.Entity;

                // The active selection's visual entity is preferred. The first team member is the
                // fallback when the active one is not an inventory visual entity.
                var inventoryEntity = mSelection.ActiveEntity.VisualEntity as IInventoryVisualEntity ?? mSelection.FirstTeamMember as IInventoryVisualEntity;
                if (inventoryEntity == null)
                {
                    Logger.Debug.Warning("No valid visual entity found to evaluate base costs");
                    return null;
                }


                IActivitySystemDryRunner dryRunner = mGameworldInstance.ActivityDryRunner;

                // A missing cost or condition is replaced by a null cost or a true condition, so
                // the dry run always receives both.
                IActivityCost<ActivityParameters> cost = skill.Activity.Cost ?? new NullActivityCost<ActivityParameters>();
                ICondition<ActivityParameters> condition = (ICondition<ActivityParameters>)skill.Activity.Condition ?? new TrueCondition<ActivityParameters>();

                // Evaluates only base costs and conditions, with the selected character as actor
                // and this item's entity as owner. Only the StandardActions part of the result is
                // shown.
                BaseCostsAndConditionsEvaluationResult tempResult =
                    dryRunner.EvaluateBaseCostsAndConditions(
                        cost,
                        condition,
                        inventoryEntity.Entity,
                        skill.Id,
                        0,
                        null,
                        owner,
                        0);

                var skillEntryView = new ItemInfoSkillEntryView();
                skillEntryView.SkillIcon.sprite = mLocalResourceLoader.LoadResource<Sprite>(skill.Icon);
                var skillCost = tempResult.ActionCost.StandardActions;
                // A cost of 2 standard actions reads "2 " followed by the translated AP label.
                skillEntryView.SkillCosts.Text = skillCost.ToString() + " " + LocalizationManager.Translate("Misc.AP");

                skillEntryView.gameObject.transform.SetParent(mView.SkillGroup, false);

                // Dictionary.Add throws if the id is already present, so each skill id can have
                // only one live view at a time.
                mSkillViews.Add(skill.Id, skillEntryView);

                return skillEntryView;
            }

            return null;
        }

        /// <summary>
        /// Hides the bar and its background first. A negative value leaves both hidden; otherwise
        /// the value becomes the fill, so 0.4 fills 40% of the bar (Unity clamps fillAmount to
        /// 0..1).
        /// </summary>
        private void UpdateDurabilityValue(float value)
        {
            mView.StateBar.gameObject.SetActive(false);
            mView.StateBarBackground.gameObject.SetActive(false);

            if (value >= 0f)
            {
                mView.StateBar.fillAmount = value;
                mView.StateBar.gameObject.SetActive(true);
                mView.StateBarBackground.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// A null or empty path leaves the icon hidden; otherwise the sprite is loaded from the
        /// path and shown.
        /// </summary>
        private void UpdateDurabilityIcon(string path)
        {
            mView.StateIcon.gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(path))
            {
                mView.StateIcon.sprite = mLocalResourceLoader.LoadResource<Sprite>(path);
                mView.StateIcon.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Starts with the text hidden and the inventory OK color. If the entity has a
        /// durability-state component with a state whose id matches, the text shows that state's
        /// translated name and the color switches by id. The final color is applied to the text,
        /// bar and background together.
        /// </summary>
        private void UpdateDurabilityState(int durabilityState)
        {
            mView.StateText.gameObject.SetActive(false);

            var durabilityColor = ColorManager.Get(ColorManager.Scheme.ItemInfoDurabilityOk_Inventory);

            DurabilityStateComponent durabilityStateC;
            if (mViewModel.Entity.TryGetComponent<DurabilityStateComponent>(out durabilityStateC))
            {
                var durabilityStateDef = durabilityStateC.States.FirstOrDefault(p => p.Id == durabilityState);

                if (durabilityStateDef != null)
                {
                    mView.StateText.Text = LocalizationManager.Translate(durabilityStateDef.Name);

                    mView.StateText.gameObject.SetActive(true);

                    var key = ColorManager.Scheme.ItemInfoDurabilityOk;

                    // Ids other than the two listed use the plain OK scheme, which differs from
                    // the inventory OK default used when no state matches.
                    switch (durabilityStateDef.Id)
                    {
                        case 1441919:
                            key = ColorManager.Scheme.ItemInfoDurabilityDamaged;
                            break;
                        case 1441920:
                            key = ColorManager.Scheme.ItemInfoDurabilityBroken;
                            break;
                    }

                    durabilityColor = ColorManager.Get(key);
                }
            }
         
            mView.StateText.Color = durabilityColor;
            mView.StateBar.color = durabilityColor;
            mView.StateBarBackground.color = durabilityColor;
        }
    }
}
