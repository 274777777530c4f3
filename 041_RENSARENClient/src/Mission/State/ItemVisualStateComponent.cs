/*
 * Mirrors an item's status values into observables for the UI. Stack size, additional space with
 * its modifiers, and durability are registered as optional when a container exists. The durability
 * state id is read from the entity's DurabilityStateComponent at construction and again in
 * OnStateChange. Skill cost modifiers are kept per skill in SkillCosts entries, added by
 * AddSkillCostsObservables and looked up by skill id.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Pairs a skill id with a new, empty modifier collection that an AddObservable registration
    /// fills.
    /// </summary>
    public class SkillCosts
    {
        public int SkillId;
        public IObservableCollection<StatusValueModifier> Modifier;
        public SkillCosts(int skillId)
        {
            SkillId = skillId;
            Modifier = new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());
        }
    }

    [SavegameRuntimeAddedComponent]
    public class ItemVisualStateComponent : AVisualStateComponent, IItemVisualStateComponent
    {
        private const int StackSizeId = 262145;
        private const int AdditionalSpaceId = 262348;
        private const int DurabilityId = 262254;

        /// <summary>
        /// While this is true, AddSkillCostsObservables returns immediately; that method does not
        /// change the flag itself.
        /// </summary>
        [IgnoreInSavegame]
        public bool SkillCostsInitialized;

        [IgnoreInSavegame]
        private readonly ObservableInt mQuantity = new ObservableInt(0);

        /// <summary>
        /// Starts at -1 and stays -1 when the item has no durability status value.
        /// </summary>
        [IgnoreInSavegame]
        private readonly ObservableFloat mDurability = new ObservableFloat(-1);

        [IgnoreInSavegame]
        private readonly ObservableInt mDurabilityState = new ObservableInt(0);

        [IgnoreInSavegame]
        private readonly ObservableInt mAdditionalSpace = new ObservableInt(0);

        [IgnoreInSavegame]
        private readonly List<SkillCosts> mSkillCosts = new List<SkillCosts>();

        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mAdditionalSpaceModifier = new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());

        public ItemVisualStateComponent(Entity entity, StatusValueContainer statusValueContainer) : base(statusValueContainer)
        {
            // Without a container none of the three values is registered, so they keep their
            // initial values.
            if (statusValueContainer != null)
            {
                AddObservable(StackSizeId, mQuantity, null, null, true);
                AddObservable(AdditionalSpaceId, mAdditionalSpace, null, mAdditionalSpaceModifier, true);
                AddObservable(DurabilityId, mDurability, null, null, true);
            }

            DurabilityStateComponent durabilityState;
            // Items without a DurabilityStateComponent keep durability state 0.
            if (entity.TryGetComponent(out durabilityState))
            {
                mDurabilityState.Value = durabilityState.CurrentState.Id;
            }
        }

        // IItemVisualStateComponent
        public IObservableValue<int> DurabilityState { get { return mDurabilityState; } }

        public IObservableCollection<StatusValueModifier> GetSkillCostModifier(int skillId)
        {
            // Returns the modifier collection of the first entry for the skill, or null if no
            // costs were added for it. When a skill has several cost ids, only the first entry's
            // collection is returned.
            var skillCosts = mSkillCosts.FirstOrDefault(p => p.SkillId == skillId);
            if (skillCosts != null)
            {
                return skillCosts.Modifier;
            }
            return null;
        }

        public IObservableValue<int> Quantity { get { return mQuantity; } }

        public IObservableValue<float> Durability { get { return mDurability; } }
        
        public IObservableCollection<StatusValueModifier> AdditionalSpaceModifier { get { return mAdditionalSpaceModifier; } }

        public void OnStateChange(StateChanges changes)
        {
            if (changes.AffectedComponent is DurabilityStateComponent)
            {
                var durabilityState = changes.AffectedComponent as DurabilityStateComponent;
                mDurabilityState.Value = durabilityState.CurrentState.Id;
            }
        }

        public void AddSkillCostsObservables(List<int> costIds, int skillId)
        {
            if (SkillCostsInitialized)
                return;

            // Each cost id gets its own SkillCosts entry, even when they share one skill id. The
            // int observable is not stored anywhere else, so only the modifier collection stays
            // reachable.
            foreach (var costId in costIds)
            {
                var durability = new ObservableInt();
                var skillCosts = new SkillCosts(skillId);
                AddObservable(costId, durability, null, skillCosts.Modifier, true);
                mSkillCosts.Add(skillCosts);
            }
        }
    }
}
