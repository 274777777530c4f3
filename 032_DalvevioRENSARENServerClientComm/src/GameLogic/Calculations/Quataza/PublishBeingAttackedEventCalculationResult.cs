/*
 * Publishes a BeingAttackedEvent for the target through the meta systems event system, carrying
 * the attacker and whether the attack is a shot. The work happens in ApplySingleStateChange, which
 * always returns Continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class PublishBeingAttackedEventCalculationResult : ACalculationResult
    {
        private Entity mSource;
        private bool mBeingShotAt;

        public PublishBeingAttackedEventCalculationResult(Entity target, Entity source, bool beingShotAt) : base(target)
        {
            mSource = source;
            mBeingShotAt = beingShotAt;
        }
        
        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The using block disposes the publisher right after its single event is published.
            using (var eventPublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
            {
                var beingAttackedEvent = new BeingAttackedEvent(Target, mSource, mBeingShotAt);

                eventPublisher.PublishEvent(beingAttackedEvent);
            }
            return ControlFlowResult.Continue;
        }
    }
}
