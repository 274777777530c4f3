/*
 * Collects, for each observing entity, the entities that newly come into near or far view and
 * those that leave near view, checking each report against that observer's DetectionComponent. An
 * observer must be registered with WithEntity before any Add call for it, or that call throws
 * ArgumentOutOfRangeException. Build then turns every registered observer into one
 * PerceptionChanges holding its three lists and the index given to the constructor. The nested
 * ForEntity class holds one observer's component and lists.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class PerceptionChangesBuilder
    {
        /// <summary>
        /// Passed unchanged into every PerceptionChanges that Build creates.
        /// </summary>
        private readonly int mIndex;
        private readonly Dictionary<Entity, ForEntity> mChanges = new Dictionary<Entity, ForEntity>();

        public PerceptionChangesBuilder(int index)
        {
            mIndex = index;
        }
        public void WithEntity(Entity entity, DetectionComponent detectionComponent)
        {
            // The first registration wins, so a later call with a different DetectionComponent is
            // ignored and the checks keep using the original component.
            if (mChanges.ContainsKey(entity))
            {
                return;
            }

            mChanges[entity] = new ForEntity(detectionComponent);
        }
        public void AddVisibleAgentFar(Entity identifyingAgent, Entity partiallyIdentifiedAgent)
        {
            ForEntity forEntity;
            // Only observers registered through WithEntity have an entry, so reporting for any
            // other entity is treated as an invalid argument.
            if (!mChanges.TryGetValue(identifyingAgent, out forEntity))
            {
                throw new System.ArgumentOutOfRangeException("identifyingAgent");
            }
            forEntity.AddVisibleAgentFar(partiallyIdentifiedAgent);
        }        
        public void AddVisibleAgentNear(Entity appearingFor, Entity appearing)
        {
            ForEntity forEntity;
            if (!mChanges.TryGetValue(appearingFor, out forEntity))
            {
                throw new System.ArgumentOutOfRangeException("appearingFor");
            }
            forEntity.AddVisibleAgentNear(appearing);
        }

        public void AddInvisibleAgent(Entity disappearingFor, Entity disappearing)
        {
            ForEntity forEntity;
            if (!mChanges.TryGetValue(disappearingFor, out forEntity))
            {
                throw new System.ArgumentOutOfRangeException("disappearingFor");
            }
            forEntity.AddInvisibleAgent(disappearing);
        }

        public PerceptionChanges[] Build()
        {
            // Every registered observer yields an entry, even one whose three lists are all empty.
            return mChanges.Select(c => new PerceptionChanges(c.Key, c.Value.AppearingAgentsNear, c.Value.AppearingAgentsFar, c.Value.DisappearingAgents, mIndex)).ToArray();
        }

        class ForEntity
        {
            public readonly DetectionComponent DetectionComponent;
            public readonly List<Entity> AppearingAgentsNear = new List<Entity>();
            public readonly List<Entity> AppearingAgentsFar = new List<Entity>();
            public readonly List<Entity> DisappearingAgents = new List<Entity>();

            public ForEntity(DetectionComponent detectionComponent)
            {
                DetectionComponent = detectionComponent;
            }

            public void AddVisibleAgentFar(Entity partiallyIdentified)
            {
                // An agent that the component already lists as far-visible is not reported as
                // appearing again.
                if (!DetectionComponent.VisibleAgentsFar.Contains(partiallyIdentified))
                {
                    AppearingAgentsFar.Add(partiallyIdentified);
                }
            }

            public void AddVisibleAgentNear(Entity appearing)
            {
                if (!DetectionComponent.VisibleAgentsNear.Contains(appearing))
                {
                    AppearingAgentsNear.Add(appearing);
                }
            }            

            public void AddInvisibleAgent(Entity disappearing)
            {
                // Only an agent that is currently near-visible counts as disappearing, so an agent
                // seen only far produces no entry here.
                if (DetectionComponent.VisibleAgentsNear.Contains(disappearing))
                {
                    DisappearingAgents.Add(disappearing);
                }
            }            
        }
    }
}
