using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Publishes the delayed world map agent event.
    /// </summary>
    public class WorldMapAgentDelayedEventCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorldMapAgentDelayedEventCalculationResult"/> class.
        /// </summary>
        public WorldMapAgentDelayedEventCalculationResult(Entity target) : base(target)
        {
        }

        /// <summary>
        /// Applies the single state change.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The publisher is disposed at the end of the using block, before the base state
            // change runs. Any dispatch that disposal triggers therefore happens first.
            using (var eventPublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
            {
                // The event is created empty. Listeners receive only the signal that the agent
                // movement results have now been applied.
                var @event = new WorldMapAgentDelayedEvent();
                eventPublisher.PublishEvent(@event);
            }

            // The control flow result of the base state change is returned, so this result does
            // not alter the flow.
            return base.ApplySingleStateChange(entitySystem, gameworldInstance);
        }
    }
}
