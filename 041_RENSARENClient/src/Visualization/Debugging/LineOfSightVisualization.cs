/*
 * Tracks debug line-of-sight results between every pair of entities that have detection, and
 * redraws them on request. mData maps each source entity to a ResultCollection holding one
 * SingleLosVisualizationResult per other source, while mSourceEntities lists the known sources.
 * Spawn, death, despawn and detection-deactivation events keep both in step. Update builds a
 * LosDrawerContext for a source and asks the drawer to show the line to each of its targets, but
 * only while Visible is true; hiding runs Clean.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Visualization.Debugging;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Events;
using RENSAREN.UnityCommons.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class LineOfSightVisualization : ILineOfSightVisualization, IEventSystemInterest,
        IEventListener<ComponentDeactivatedEvent>,
        IEventListener<EntitySpawnedEvent>, IEventListener<EntityDiedEvent>, IEventListener<EntityDespawnedEvent>
    {
        public LineOfSightVisualization(IGameworldInstance gameworld)
        {
            mVisible = false;
            mGameWorld = gameworld;
            mEntitySystem = mGameWorld.MetaSystemsContext.EntitySystem;
            mDrawer = new LineOfSightVisualizationDrawer(mGameWorld);
            // This is set after mDrawer exists because the property writes through to the drawer.
            IsDetailed = true;
        }

        public void On(ComponentDeactivatedEvent eventData)
        {
            if (eventData.Component is DetectionComponent)
            {
                // Only the source list is trimmed here. The entity's mData entry, and its place as
                // a target of other sources, stay until RemoveSourceEntity runs.
                mSourceEntities.Remove(eventData.Entity);
            }
        }

        public void On(EntityDespawnedEvent eventData)
        {
            RemoveSourceEntity(eventData.Entity);
        }

        public void On(EntityDiedEvent eventData)
        {
            RemoveSourceEntity(eventData.Entity);
        }

        public void On(EntitySpawnedEvent eventData)
        {
            // An entity needs both a position and a DetectionComponent to become a source. The
            // Contains check keeps an entity that is already listed from being added twice.
            if (eventData.Entity.HasComponent<IPositionComponent>()
                && eventData.Entity.HasComponent<DetectionComponent>()
                && !mSourceEntities.Contains(eventData.Entity))
            {
                AddSourceEntity(eventData.Entity);
            }
        }

        public void UpdateAll()
        {
            if (mVisible)
            {
                // Update never removes keys from mData, because Dispose(entity) keeps them, so
                // enumerating the keys while updating is allowed.
                foreach (Entity entity in mData.Keys)
                {
                    Update(entity);
                }
            }
        }

        public void Update(Entity entity)
        {
            if (!mVisible)
            {
                return;
            }

            // A dead or despawned source has its drawn results disposed and is skipped, but its
            // key stays in mData.
            if (entity.IsAgentDeadOrDespawned())
            {
                Dispose(entity);
                return;
            }

            List<Entity> targetEntities = mData[entity].Select(p => p.Target).ToList();

            // One context is reused for all targets of this source; only Other changes per
            // iteration.
            var context = new LosDrawerContext();
            context.DetectionComponent = entity.GetComponent<DetectionComponent>();
            context.SquadSight = entity.GetComponent<SquadSightComponent>();
            context.FieldOfViewSight = entity.GetComponent<FieldOfViewSightComponent>();
            context.Entity = entity;

            foreach (Entity other in targetEntities)
            {
                if (other == entity)
                {
                    continue;
                }

                context.Other = other;
                // The indexer finds the stored result for this target, or gives null if there is
                // none.
                mDrawer.GetResultAndShowLine(context, mData[entity][other]);
            }
        }

        public bool IsDetailed
        {
            get { return mDrawer.ShowDetail; }
            set { mDrawer.ShowDetail = value; }
        }

        public bool Visible
        {
            get { return mVisible; }
            set
            {
                mVisible = value;
                // Hiding disposes every drawn result through Clean but keeps all sources and
                // pairs, so a later Update can draw them again.
                if (!mVisible)
                {
                    Clean();
                }
            }
        }

        public ISingleLosVisualizationResult GetResult(Entity source, Entity target)
        {
            // This returns null when the source is unknown, and also when the target is not among
            // its targets, because the indexer uses FirstOrDefault.
            if (mData.ContainsKey(source))
            {
                return mData[source][target];
            }

            return null;
        }

        public IEnumerable<Entity> SourceEntities
        {
            get { return mData.Keys; }
        }

        public IEnumerable<Entity> GetTargetEntities(Entity entity)
        {
            ResultCollection result;
            if (entity != null && mData.TryGetValue(entity, out result))
            {
                return result.Select(p => p.Target);
            }

            // A null or unknown entity yields an empty list rather than null.
            return new List<Entity>();
        }

        public void RemoveSourceEntity(Entity entity)
        {
            if (mData.ContainsKey(entity))
            {
                mData[entity].Dispose();
            }

            mData.Remove(entity);
            mSourceEntities.Remove(entity);

            // After the entity's own results are dropped, it is also removed as a target from
            // every remaining source, so no pair refers to it any more.
            foreach (Entity source in mData.Keys)
            {
                RemoveTargetEntity(source, entity);
            }
        }

        public void AddSourceEntity(Entity entity)
        {
            if (!mSourceEntities.Contains(entity))
            {
                mSourceEntities.Add(entity);
            }

            // Every other known source becomes a target of the new one, and through
            // AddTargetEntity the new one becomes a target of each of them. For example, with
            // sources A and B, adding C gives C the targets [A, B] and adds C to the collections
            // of A and B.
            List<Entity> targetEntities = mSourceEntities.Where(p => p != entity).ToList();
            // Dictionary.Add throws if the entity already has an entry, so only sources not yet in
            // mData may be added.
            mData.Add(entity, new ResultCollection(targetEntities));
            foreach (Entity target in targetEntities)
            {
                AddTargetEntity(target, entity);
            }
        }

        public void RemoveTargetEntity(Entity source, Entity target)
        {
            if (source != null && mData.ContainsKey(source))
            {
                mData[source].Remove(target);
            }
        }

        public void AddTargetEntity(Entity source, Entity target)
        {
            if (source != null)
            {
                // A source without an entry is first registered as a full source, which also links
                // it with every other known source.
                if (!mData.ContainsKey(source))
                {
                    AddSourceEntity(source);
                }

                mData[source].Add(target);
            }
        }

        public void Dispose()
        {
            Clean();
        }

        public void Dispose(Entity entity)
        {
            if (mData.ContainsKey(entity))
            {
                mData[entity].DisposeAll();
            }
        }

        public void Clean()
        {
            // The keys are walked by index from the end. No key is removed; only each source's
            // results are disposed.
            for (int i = mData.Keys.Count - 1; i >= 0; i--)
            {
                Dispose(mData.Keys.ElementAt(i));
            }
        }

        private EntitySystem mEntitySystem;

        private IGameworldInstance mGameWorld;

        private LineOfSightVisualizationDrawer mDrawer;

        private bool mVisible;

        private Dictionary<Entity, ResultCollection> mData = new Dictionary<Entity, ResultCollection>();

        private List<Entity> mSourceEntities = new List<Entity>();

        /// <summary>
        /// Holds one result per target entity in a list. Add ignores a target that is already
        /// present, and Remove disposes a result before dropping it.
        /// </summary>
        protected class ResultCollection : IEnumerable<SingleLosVisualizationResult>, IDisposable
        {
            public SingleLosVisualizationResult this[Entity target]
            {
                // This is a linear search that returns null for an unknown target.
                get { return mData.FirstOrDefault(p => p.Target == target); }
            }

            public ResultCollection(List<Entity> list)
            {
                mData = new List<SingleLosVisualizationResult>();
                foreach (Entity entity in list)
                {
                    mData.Add(new SingleLosVisualizationResult(entity));
                }
            }

            public void Dispose()
            {
                foreach (SingleLosVisualizationResult result in mData)
                {
                    result.Dispose();
                }

                // Clearing after disposal leaves an empty collection that can still take new
                // targets through Add.
                mData.Clear();
            }

            public IEnumerator<SingleLosVisualizationResult> GetEnumerator()
            {
                return mData.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Remove(Entity target)
            {
                SingleLosVisualizationResult losVisualizationResult = mData.FirstOrDefault(p => p.Target.Equals(target));
                if (losVisualizationResult != null)
                {
                    losVisualizationResult.Dispose();
                    mData.Remove(losVisualizationResult);
                }
            }

            public void Add(Entity target)
            {
                if (mData.FirstOrDefault(p => p.Target.Equals(target)) == null)
                {
                    mData.Add(new SingleLosVisualizationResult(target));
                }
            }

            private List<SingleLosVisualizationResult> mData;
        }
    }
}
