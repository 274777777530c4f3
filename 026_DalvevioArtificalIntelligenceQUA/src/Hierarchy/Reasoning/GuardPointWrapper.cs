/*
 * Wraps a runtime guard point and keeps its occupancy consistent in both directions. Assigning an
 * agent records the agent's entity on the guard point and tells the agent its guard point, and
 * clearing undoes both. Free is derived from that recorded entity, and the getter maps the entity
 * back to its agent through the entity's AI context component.
 */
#region using

using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using RENSAREN.Core.Compatibility.Math;

#endregion

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning
{
    public class GuardPointWrapper
    {
        private readonly RuntimeGuardPoint mRuntimeGuardPoint;

        public RuntimeGuardPoint RuntimeGuardPoint => mRuntimeGuardPoint;
        public IntVector2D GridPosition => mRuntimeGuardPoint.Position;
        public Vector2D NormalizedViewDirection => mRuntimeGuardPoint.NormalizedViewDirection;
        public List<Tag> GuardPointTags => mRuntimeGuardPoint.GuardPointTags;
        public IntVector2D ViewDirection => mRuntimeGuardPoint.ViewDirection;
        public string ID => mRuntimeGuardPoint.ID;
        public bool Free => mRuntimeGuardPoint.AssociatedAIEntity == null;

        public IAIAgent AssociatedAIAgent {
            // Resolves the entity to its agent through AIAgentContextDataComponent, and returns
            // null when the point is unoccupied.
            get => mRuntimeGuardPoint.AssociatedAIEntity == null ? null : mRuntimeGuardPoint.AssociatedAIEntity.GetComponent<AIAgentContextDataComponent>().AIAgentContext.AIAgent;
            set {
                var agent = value;
                Entity entity = null;
                if (agent != null) {
                    entity = agent.Entity;
                    // Reassigning the agent that already holds the point is allowed and only
                    // repeats the links. Only a different occupant throws.
                    if (mRuntimeGuardPoint.AssociatedAIEntity != null && mRuntimeGuardPoint.AssociatedAIEntity != entity) {
                        throw new System.Exception($"GuardPointWrapper.AssociatedAIAgent(): Cannot associate GuardPoint with Entity {entity} as it is already associated with {mRuntimeGuardPoint.AssociatedAIEntity}");
                    }

                    mRuntimeGuardPoint.AssociatedAIEntity = entity;
                    agent.SetGuardPoint(mRuntimeGuardPoint);
                }
                else {
                    if (mRuntimeGuardPoint.AssociatedAIEntity != null) {
                        // The previous occupant is reached through its entity and told to drop its
                        // guard point before that entity reference is cleared, since the entity is
                        // the only way to reach it.
                        mRuntimeGuardPoint.AssociatedAIEntity.GetComponent<AIAgentContextDataComponent>().AIAgentContext.AIAgent.SetGuardPoint(null);
                    }

                    mRuntimeGuardPoint.AssociatedAIEntity = null;
                }
            }
        }

        public GuardPointWrapper(RuntimeGuardPoint runtimeGuardPoint) {
            mRuntimeGuardPoint = runtimeGuardPoint;
        }

        public void Clear() {
            // Releases the point through the setter, so the former agent is unlinked too.
            AssociatedAIAgent = null;
        }

        public override string ToString() {
            return string.Format("GuardPointWrapper Pos[{0}] AE[{1}] AoI[{2}]", mRuntimeGuardPoint.Position, mRuntimeGuardPoint.AssociatedAIEntity, mRuntimeGuardPoint.RuntimeAreaOfInterest.Id);
        }
    }
}
