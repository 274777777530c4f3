/*
 * Node-reached event context seen from the node: the node's entity is source and the arriving
 * entity is target. The trigger's owning entity is recorded as the executing entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class NodeReachedEventNodeParameterContext : IEventParameterContext<NodeReachedEvent>
    {
        public NodeReachedEventNodeParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, NodeReachedEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            // Unlike the agent variant, this context passes the owning entity on as the executing
            // entity.
            builder.WithSource(eventData.Node.Entity)
                   .WithTarget(eventData.Entity)
                   .WithExecutingEntity(owningEntity);
        }

        public bool IsValid(NodeReachedEvent eventData, EventTriggerComponent<NodeReachedEvent> triggerComponent)
        {
            // Every node-reached event passes.
            return true;
        }
    }
}
