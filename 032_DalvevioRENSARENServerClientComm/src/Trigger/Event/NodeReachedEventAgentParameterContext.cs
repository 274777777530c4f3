/*
 * Node-reached event context that treats the arriving entity as source and the node's entity as
 * target; the owning entity is ignored.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class NodeReachedEventAgentParameterContext : IEventParameterContext<NodeReachedEvent>
    {
        public NodeReachedEventAgentParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, NodeReachedEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            // NodeReachedEventNodeParameterContext assigns these two roles the other way round.
            builder.WithSource(eventData.Entity)
                   .WithTarget(eventData.Node.Entity);
        }

        /// <summary>
        /// No filtering: every node-reached event passes.
        /// </summary>
        public bool IsValid(NodeReachedEvent eventData, EventTriggerComponent<NodeReachedEvent> triggerComponent)
        {
            return true;
        }
    }
}
