/*
 * Tracks what an entity perceives. It keeps sets of entities seen near, seen far, seen through
 * squad sight and theoretically visible, plus two logs of VisibilityData records for near and far
 * transitions. The logging Add/Remove overloads append a record only when an entity actually
 * enters or leaves a set, and then update the sets; the single-argument overloads change the sets
 * silently. Squad sight entities are shielded from ordinary near removal and leave only through
 * RemoveSquadSightAgent. ClearData empties only the logs between updates, while Reset empties
 * everything.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class DetectionComponent : IInstantiableComponent
    {
        /// <summary>
        /// One record per transition: the target, its cell at that moment, which kind of visibility
        /// it gained, and the perception update it belongs to.
        /// </summary>
        public class VisibilityData
        {
            public IntVector2D Position;
            public Entity Entity;
            public bool BecameFarVisible;
            public bool BecameNearVisible;
            public int PerceptionUpdateIndex;

            [UsedImplicitly]
            public VisibilityData()
            { }
        }

        /// <summary>
        /// The log is saved through this property while its backing field is excluded. The setter
        /// replaces the list itself, so it is how a loaded log is put back.
        /// </summary>
        [fsIgnore]
        [IncludeInSavegame]
        public List<VisibilityData> FarVisibilityChanges
        {
            get { return mFarVisibilityChanges; }
            set { mFarVisibilityChanges = value; }
        }

        [fsIgnore]
        [IncludeInSavegame]
        public List<VisibilityData> NearVisibilityChanges
        {
            get { return mNearVisibilityChanges; }
            set { mNearVisibilityChanges = value; }
        }

        [IgnoreInSavegame]
        public bool CanBreakOthersConcealment { get; set; } = true;

        [IgnoreInSavegame]
        public bool AlwaysChoosePathAroundEntities { get; set; }

        /// <summary>
        /// List of entities the owner can currently see nearly.
        /// Squad sight entities are included as a result of the last perception update.
        /// </summary>
        [fsIgnore]
        public IEnumerable<Entity> VisibleAgentsNear { get { return mVisibleAgentsNear.AsEnumerable(); } }

        /// <summary>
        /// List of entities the owner can currently see far.
        /// </summary>
        [fsIgnore]
        public IEnumerable<Entity> VisibleAgentsFar { get { return mVisibleAgentsFar.AsEnumerable(); } }

        /// <summary>
        /// List of entities the owner can theoretically see if one or more visibility checks register visibility.
        /// </summary>
        [fsIgnore]
        public IEnumerable<Entity> TheoreticallyVisibleEntities { get { return mTheoreticallyVisibleAgents.AsEnumerable(); } }

        /// <summary>
        /// List of entities the owner can currently see nearly but not as a result of squad sight effects.
        /// </summary>
        [fsIgnore]
        public IEnumerable<Entity> VisibleSquadSightAgents { get { return mSquadSightAgents.AsEnumerable(); } }

        /// <summary>
        /// Except is evaluated lazily, so the result reflects both sets when it is enumerated; e.g.
        /// near {A,B,C} with squad sight {B} yields A and C.
        /// </summary>
        [fsIgnore]
        public IEnumerable<Entity> VisibleAgentsNearWithoutSquadSight { get { return mVisibleAgentsNear.Except(mSquadSightAgents); } }

        /// <summary>
        /// The add methods keep every near-visible and squad-sight entity in the theoretical set
        /// too. None of these sets is saved.
        /// </summary>
        [IgnoreInSavegame] private readonly HashSet<Entity> mSquadSightAgents = new HashSet<Entity>();
        [IgnoreInSavegame] private readonly HashSet<Entity> mTheoreticallyVisibleAgents = new HashSet<Entity>();
        [IgnoreInSavegame] private readonly HashSet<Entity> mVisibleAgentsFar = new HashSet<Entity>();
        [IgnoreInSavegame] private List<VisibilityData> mNearVisibilityChanges = new List<VisibilityData>();
        [IgnoreInSavegame] private List<VisibilityData> mFarVisibilityChanges = new List<VisibilityData>();
        [IgnoreInSavegame] private readonly HashSet<Entity> mVisibleAgentsNear = new HashSet<Entity>();

        [UsedImplicitly]
        public DetectionComponent()
        {
        }

        /// <summary>
        /// Only the two flags are copied; the new component starts with empty sets and empty logs.
        /// </summary>
        public object Instantiate()
        {
            return new DetectionComponent
            {
                AlwaysChoosePathAroundEntities = AlwaysChoosePathAroundEntities,
                CanBreakOthersConcealment = CanBreakOthersConcealment
            };
        }

        /// <summary>
        /// Maps partiallyVisible to BecameFarVisible and upgradedToVisible to BecameNearVisible.
        /// The record is returned after being appended, so a caller can still adjust it.
        /// </summary>
        public VisibilityData PushFarVisibilityData(Entity target, IntVector2D position, bool partiallyVisible, bool upgradedToVisible, int perceptionUpdateIndex)
        {
            var visibilityData = new VisibilityData
            {
                Position = position,
                Entity = target,
                BecameFarVisible = partiallyVisible,
                BecameNearVisible = upgradedToVisible,
                PerceptionUpdateIndex = perceptionUpdateIndex

            };
            mFarVisibilityChanges.Add(visibilityData);
            return visibilityData;
        }

        /// <summary>
        /// Near records never set BecameFarVisible.
        /// </summary>
        public VisibilityData PushNearVisibilityData(Entity target, IntVector2D position, bool visible, int perceptionUpdateIndex)
        {
            var visibilityData = new VisibilityData
            {
                Position = position,
                Entity = target,
                BecameNearVisible = visible,
                BecameFarVisible = false,
                PerceptionUpdateIndex = perceptionUpdateIndex,
            };
            mNearVisibilityChanges.Add(visibilityData);
            return visibilityData;
        }

        /// <summary>
        /// The visible sets are kept, so the next perception update starts with fresh logs but the
        /// same known entities.
        /// </summary>
        public void ClearData()
        {
            mNearVisibilityChanges.Clear();
            mFarVisibilityChanges.Clear();
        }

        /// <summary>
        /// Adds without logging, and also adds to the theoretical set; the logging overload below
        /// delegates here.
        /// </summary>
        public void AddVisibleAgentNear(Entity entity)
        {
            mVisibleAgentsNear.Add(entity);
            mTheoreticallyVisibleAgents.Add(entity);
        }

        public void AddTheoreticallyVisibleAgent(Entity seenEntity)
        {
            mTheoreticallyVisibleAgents.Add(seenEntity);
        }

        public void RemoveTheoreticallyVisibleAgents(Entity unseenEntity)
        {
            mTheoreticallyVisibleAgents.Remove(unseenEntity);
        }

        public void AddVisibleAgentFar(Entity entity, int perceptionUpdateIndex)
        {
            // Checked before the Add, so a repeated call for an entity that is already far-visible
            // logs nothing. The position is read from the entity at this moment.
            if (!mVisibleAgentsFar.Contains(entity))
            {
                PushFarVisibilityData(entity, entity.GetAgentGridPosition(), true,false, perceptionUpdateIndex);
            }

            mVisibleAgentsFar.Add(entity);
        }

        public void RemoveVisibleAgentFar(Entity entity, bool upgradedToVisibility, int perceptionUpdateIndex)
        {
            // Logged only if the entity was far-visible. Passing upgradedToVisibility true marks
            // the loss of far sight as a step up to near sight rather than a lost target.
            if (mVisibleAgentsFar.Contains(entity))
            {
                PushFarVisibilityData(entity, entity.GetAgentGridPosition(), false,upgradedToVisibility, perceptionUpdateIndex);
            }

            mVisibleAgentsFar.Remove(entity);
        }

        public void AddVisibleAgentNear(Entity seenBy, Entity seenEntity, int perceptionUpdateIndex)
        {
            // Same pattern as the far case: one BecameNearVisible record only on first entry, then
            // the silent overload adds the entity to both the near and theoretical sets.
            if (!mVisibleAgentsNear.Contains(seenEntity))
            {
                PushNearVisibilityData(seenEntity, seenEntity.GetAgentGridPosition(), true, perceptionUpdateIndex);
            }

            AddVisibleAgentNear(seenEntity);
        }

        public void RemoveVisibleAgentNear(Entity seenBy, Entity seenEntity, int perceptionUpdateIndex)
        {
            // Checked first, so no removal record is logged for an entity that stays visible
            // through squad sight.
            if (mSquadSightAgents.Contains(seenEntity))
            {
                // squad sight entities need to be removed manually
                return;
            }

            if (mVisibleAgentsNear.Contains(seenEntity))
            {
                PushNearVisibilityData(seenEntity, seenEntity.GetAgentGridPosition(), false, perceptionUpdateIndex);
            }

            RemoveVisibleAgentNear(seenEntity);
        }

        /// <summary>
        /// Removes an entity from entities near seen, which means their removal will not be signaled.
        /// Entities near seen which are squad sight-derived are not removed.
        /// </summary>
        public void RemoveVisibleAgentNear(Entity entity)
        {
            if (mSquadSightAgents.Contains(entity))
            {
                // squad sight entities need to be removed manually
                return;
            }

            mVisibleAgentsNear.Remove(entity);
            // Removal from near also drops the entity from the theoretical set.
            mTheoreticallyVisibleAgents.Remove(entity);
        }

        public bool RemoveSquadSightAgent(Entity entity)
        {
            // Only a squad-sight entity is removed from the near and theoretical sets here; for
            // any other entity nothing changes and false is returned.
            if (mSquadSightAgents.Remove(entity))
            {
                mVisibleAgentsNear.Remove(entity);
                mTheoreticallyVisibleAgents.Remove(entity);
                return true;
            }
            return false;
        }

        public void AddSquadSightAgent(Entity entity)
        {
            // No record is pushed, so squad sight additions never appear in the near log.
            mSquadSightAgents.Add(entity);
            mVisibleAgentsNear.Add(entity);
            mTheoreticallyVisibleAgents.Add(entity);
        }

        public void Reset()
        {
            ClearData();
            mVisibleAgentsNear.Clear();
            mVisibleAgentsFar.Clear();
            mSquadSightAgents.Clear();
            mTheoreticallyVisibleAgents.Clear();
        }
    }
}
