/*
 * When the result's state change is applied, it publishes a BlissedEvent naming the target entity
 * on the gameworld's event system. It then continues with the base state change and returns that
 * result.
 */
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BlissedEventCalculationResult : ACalculationResult
    {
        public BlissedEventCalculationResult(Entity target): base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The publisher is disposed at the end of the using block, before the base state
            // change runs.
            using (EventPublisher messagePublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
            {
                BlissedEvent blissedEvent = new BlissedEvent
                {
                    Entity = this.Target
                };

                messagePublisher.PublishEvent(blissedEvent);
            }
            return base.ApplySingleStateChange(entitySystem, gameworldInstance);
        }
    }
}
