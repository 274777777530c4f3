/*
 * Builds a bindable view of one inventory item entity. The constructor reads name, tooltip, slot
 * size and item type from components, takes quantity and durability observables directly from
 * client visual-state components, and binds per-skill cost modifiers so that
 * SkillCostModifications follows them. Update must be called to fill the modification flag and
 * modification texts, which the constructor leaves at their defaults. All bindings share one
 * repository that is initialized at the end of the constructor and released by Dispose, which the
 * armor and weapon view models extend.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using ItemVisualStateComponent = RENSAREN.Client.Mission.State.ItemVisualStateComponent;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    /// <summary>
    /// Pairs one skill cost modifier with the skill it belongs to. Instances are created when a
    /// modifier is added to a skill's container and removed again when that modifier goes away.
    /// </summary>
    public class SkillCostModification
    {
        public StatusValueModifier Modifier;

        public int SkillId;
    }

    /// <summary>
    /// Can be used for all inventory items.
    /// The view can cast this to a more specific item view model.
    /// </summary>
    public class InventoryItemViewModel : IInventoryItemViewModel, INavigableViewModel, IDisposable
    {
		public virtual string Description { get; } = "";
        public IObservableValue<int> Quantity { get; } = new ObservableVariable<int>(0);

        private readonly IStaticData mStaticData;
        /// <summary>
        /// Holds the durability-state binding and the hierarchical skill cost bindings, so a single
        /// Dispose call releases all of them.
        /// </summary>
        private readonly BindingRepository mBindings;

        private IObservableCollection<StatusValueModifier> mSkillCostModifier;
        private readonly IObservableVariable<bool> mHasMods = new ObservableVariable<bool>(false);
        private readonly IObservableValue<int> mDurabilityState = new ObservableVariable<int>(GameLogicIDs.States.DurabilityIntact);
        private readonly IObservableVariable<string> mDurabilityIconPath = new ObservableVariable<string>("");
        /// <summary>
        /// Stays at -1 unless an ItemVisualStateComponent supplies the live durability observable.
        /// </summary>
        private IObservableValue<float> mDurability = new ObservableVariable<float>(-1);

        /// <summary>
        /// Stays Undefined without an InventoryItemTypeComponent, which makes BackgroundPath fall
        /// back to the generic item background.
        /// </summary>
        private readonly InventoryItemType mType = InventoryItemType.Undefined;
        public IObservableValue<float> Durability => mDurability;

        public IObservableCollection<int> SelectedItemSkills { get; }
        public IObservableCollection<SkillCostModification> SkillCostModifications { get; }
        public IObservableCollection<ModificationTextComponent> ModificationText { get; }
        public bool IsTwoSlotItem { get; }

        public InventoryItemViewModel(Entity entity, IStaticData data)
        {
            mBindings = new BindingRepository();
            mStaticData = data;
            Entity = entity;
            SelectedItemSkills = new ObservableCollection<int>(new List<int>());
            SkillCostModifications = new ObservableCollection<SkillCostModification>(new List<SkillCostModification>());
            mSkillCostModifier = new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());
            ModificationText = new ObservableCollection<ModificationTextComponent>(new List<ModificationTextComponent>());

            if (entity.TryGetComponent<ItemInfoComponent>(out var itemInfo))
            {
                IsTwoSlotItem = itemInfo.IsTwoSlot;
                Description = itemInfo.Tooltip;
            }

            if (entity.TryGetComponent<NameComponent>(out var nameComp))
            {
                ItemName = nameComp.Name;
            }

            // store the item type to generate proper icons
            if (entity.TryGetComponent<InventoryItemTypeComponent>(out var itemType))
            {
                mType = itemType.Type;
            }

            // store the quantity and durability
            // this is queried directly from the visual state
            if (Entity.TryGetComponent<ItemVisualStateComponent>(out var state))
            {
                // Quantity can be overwritten up to three times, and the last matching component
                // wins. For example, an armor entity with an item visual state ends up showing its
                // armor Protection as its quantity.
                Quantity = state.Quantity;
                mDurability = state.Durability;
                mDurabilityState = state.DurabilityState;
                // Keeps the durability icon path in step with state changes through
                // OnDurabilityStateChanged.
                mBindings.Bind(mDurabilityState, OnDurabilityStateChanged);
            }
            // Weapons show their current ammo as quantity, but not when the entity is also an
            // explosive; explosives keep the previous quantity.
            if (entity.TryGetComponent<RENSAREN.Client.Mission.State.WeaponVisualStateComponent>(out var statestate) && !entity.HasComponent<RENSAREN.Client.Mission.State.ExplosivesVisualStateComponent>())
            {
                Quantity = statestate.CurrentAmmo;
            }
            if (entity.TryGetComponent<RENSAREN.Client.Mission.State.ArmorVisualStateComponent>(out var armorState))
            {
                Quantity = armorState.Protection;
            }
            // The skill loop below checks this for null before using it.
            var visualItemState = entity.GetComponent<ItemVisualStateComponent>();

            // store the bonus skills with the cost modifier - those are relevant to show as skill tooltips
            if (entity.TryGetComponent<SelectedItemSkillComponent>(out var skillComponent))
            {
                var skills = new List<SkillDefinition>();
                foreach (var id in skillComponent.Skills)
                {
                    SkillDefinition skillDefinition;
                    // Skill ids that are not in static data are skipped silently.
                    if (mStaticData.GameData.Skills.TryGet(id, out skillDefinition))
                    {
                        skills.Add(skillDefinition);
                    }
                }

                // LINQ OrderBy is stable, so skills with equal Order keep the order they had in
                // the component.
                foreach (SkillDefinition skill in skills.OrderBy((skill)=> {return skill.Order;}))
                {
                    // Only skills tagged "ItemInfo" are shown as item skill tooltips; the others
                    // are skipped entirely, including cost binding.
                    if (!skill.Tags.Contains("ItemInfo"))
                    {
                        continue;
                    }

                    // add the skills to the views skills the item provides
                    SelectedItemSkills.Add(skill.Id);

                    List<int> skillCosts = ParseSkillForCosts(skill.Id);

                    if (visualItemState != null)
                    {
                        // after the skills are identified, create observable integers to listen too
                        visualItemState.AddSkillCostsObservables(skillCosts, skill.Id);
                        {
                            // and start binding to these
                            var castCostModifierContainer = visualItemState.GetSkillCostModifier(skill.Id);

                            if (castCostModifierContainer != null)
                            {
                                // The lambda captures the per-iteration skill, so each container's
                                // added modifiers are recorded with their own skill id. The
                                // SkillCostModification returned when a modifier is added is
                                // passed back to OnSkillCostModifierRemoved when that modifier is
                                // removed.
                                mBindings.BindHierarchical(castCostModifierContainer,
                                    (modifier, repository) =>
                                        OnSkillCostModifierAdded(modifier, repository, skill.Id),
                                    OnSkillCostModifierRemoved
                                );
                            }
                        }
                    }

                }

                // at this point all the skillcost observables are added
                if (visualItemState != null)
                {
                    // Set only after every shown skill has registered its cost observables.
                    visualItemState.SkillCostsInitialized = true;
                }
            }

            // Runs after every Bind and BindHierarchical call above has been registered.
            mBindings.Initialize();
        }

        private void OnDurabilityStateChanged(int newState)
        {
            // Reads mDurabilityState.Value rather than the argument, so the icon follows whatever
            // value the observable holds.
            mDurabilityIconPath.Value = GetDurabilityIconPath();
        }

        private void OnSkillCostModifierRemoved(StatusValueModifier modifier, SkillCostModification modification)
        {
            SkillCostModifications.Remove(modification);
        }

        /// <summary>
        /// Builds the pairing for a modifier added to the skill's container and returns it, so the
        /// binding can later pass the same instance to the remove callback.
        /// </summary>
        private SkillCostModification OnSkillCostModifierAdded(StatusValueModifier modifier, BindingRepository bindings, int skillId)
        {
            SkillCostModification modification = new SkillCostModification();
            modification.Modifier = modifier;
            modification.SkillId = skillId;
            SkillCostModifications.Add(modification);

            return modification;
        }

        public IObservableValue<int> DurabilityState => mDurabilityState;
        public string BackgroundPath
        {
            get
            {
                // Weapons and explosives share the weapon background, and gear has its own.
                // Undefined and every other type fall through to the generic item background.
                switch (mType)
                {
                    case InventoryItemType.Weapon:
                    case InventoryItemType.Explosives:
                        return "UI/Textures/Inventory/ItemBg_Weapon";
                    case InventoryItemType.Gear:
                        return "UI/Textures/Inventory/ItemBg_Gear";
                }

                return "UI/Textures/Inventory/ItemBg_Item";
            }
        }
        public virtual string ItemName { get; }
        /// <summary>
        /// HasModifications is true when any slot holds at least one item. It is left unchanged
        /// when the entity has no SlotsComponent.
        /// </summary>
        public virtual void Update()
        {
            SlotsComponent slotComponent;
            if (Entity.TryGetComponent<SlotsComponent>(out slotComponent))
            {
                var activeModificationComponent = slotComponent.Slots.Values.Any(p => p.Items.Count > 0);
                mHasMods.Value = activeModificationComponent;
            }
            var modifications = Entity.GetComponents<ModificationTextComponent>().ToList();
            // Sorting on IsBonus puts false before true, and the reverse puts bonuses first. For
            // example, [penalty A, bonus B] sorts to [A, B] and reverses to [B, A]. List.Sort is
            // not stable, so order within a group is not guaranteed.
            modifications.Sort((a, b) => a.IsBonus.CompareTo(b.IsBonus));
            modifications.Reverse();
            // The collection is rebuilt from scratch on each call, so repeated Update calls do not
            // duplicate entries.
            ModificationText.Clear();

            foreach (var mod in modifications)
            {
                ModificationText.Add(mod);
            }
        }

        public Entity Entity { get; }
        public IObservableValue<bool> HasModifications => mHasMods;

        public virtual string IconPath
        {
            get
            {
                ItemInfoComponent comp;
                // A missing ItemInfoComponent yields the empty-slot texture, while an
                // ItemInfoComponent with no icon path yields the single- or double-slot default.
                if (!Entity.TryGetComponent(out comp))
                {
                    return "UI/Textures/Misc/SingleSlot_Empty";
                }
                if (string.IsNullOrEmpty(comp.GameIconPath))
                {
                    return GetDefaultIconPath();
                }
                return comp.GameIconPath;
            }
        }

        /// <summary>
        /// Reachable only through the IInventoryItemViewModel interface.
        /// </summary>
        IObservableValue<string> IInventoryItemViewModel.DurabilityIconPath => mDurabilityIconPath;

        public virtual void Dispose()
        {
            mBindings.Dispose();
        }

        /// <summary>
        /// Find all costs for the skill related with a cost container. This functions goes down recursive starting from the skill's activity cost.
        /// </summary>
        /// <param name="componentSkill">The skill id to look at</param>
        /// <returns>A list of integers that can be queried from the view model</returns>
        private List<int> ParseSkillForCosts(int componentSkill)
        {
            // parsing all cost modifiers
            List<int> skillCosts = new List<int>();
            SkillDefinition boundSkill;
            // Returns an empty list when the skill id is not in static data.
            if (mStaticData.GameData.Skills.TryGet(componentSkill, out boundSkill))
            {
                skillCosts = ParseCosts(boundSkill.Activity.Cost, skillCosts);
            }

            return skillCosts;
        }

        /// <summary>
        /// Recursively collects the status value ids of the given cost into the result.
        /// </summary>
        /// <param name="cost">The cost to look at</param>
        /// <param name="result">The list the ids are added to</param>
        /// <returns>The result list</returns>
        private List<int> ParseCosts(IActivityCost<ActivityParameters> cost, List<int> result)
        {
            // Combined costs are walked depth-first, and only ActionCostFromExecutingEntity leaves
            // add their status value id. Any other cost type adds nothing. Duplicates are kept.
            // For example, combined(A with id 5, combined(B with id 7)) gives [5, 7].
            if (cost is CombinedActivityCost<ActivityParameters>)
            {
                foreach (var element in (cost as CombinedActivityCost<ActivityParameters>))
                {
                    result = ParseCosts(element, result);
                }
            }

            if (cost is ActionCostFromExecutingEntity)
            {
                result.Add((cost as ActionCostFromExecutingEntity).StatusValueId);
            }

            return result;
        }

        /// <summary>
        /// Durability icon path is made available to views
        /// </summary>
        /// <returns>The path</returns>
        public string GetDurabilityIconPath()
        {
            // The intact state and any unlisted value both return an empty path.
            switch(mDurabilityState.Value)
            {
                case GameLogicIDs.States.DurabilityIntact:
                break;
                case GameLogicIDs.States.DurabilityDamaged:
                    return "UI/Textures/Inventory/Icon_Durability_Damaged";
                case GameLogicIDs.States.DurabilityBroken:
                    return "UI/Textures/Inventory/Icon_Durability_Broken";
            }

            return "";
        }

        private string GetDefaultIconPath()
        {
            // Two-slot items need the wider placeholder texture.
            if (IsTwoSlotItem)
            {
                return "UI/Textures/Misc/DoubleSlot_Default";
            }
            else
            {
                return "UI/Textures/Misc/SingleSlot_Default";
            }
        }
    }
}
