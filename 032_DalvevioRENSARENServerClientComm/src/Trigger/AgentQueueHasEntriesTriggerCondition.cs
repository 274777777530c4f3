/*
 * Trigger condition that holds while the gameworld's agent entity queue still has entries, read
 * from the context at each check.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class AgentQueueHasEntriesTriggerCondition : ATriggerCondition
    {
        public AgentQueueHasEntriesTriggerCondition()
        {
        }

        public override bool IsFulfilledBy(RuntimeTriggerContext context)
        {
            return !context.Parameters.GameworldInstance.AgentEntityQueue.IsEmpty();
        }
    }
}
