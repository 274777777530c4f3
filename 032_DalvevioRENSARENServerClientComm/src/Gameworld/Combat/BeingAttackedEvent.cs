/*
 * Immutable event saying that Target was attacked by Source, with BeingShotAt marking a shot.
 * RetaliationSystem reacts only when that flag is set.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
    public class BeingAttackedEvent : IEvent
    {
        public readonly Entity Target;
        public readonly Entity Source;
        public readonly bool BeingShotAt;

        public BeingAttackedEvent(Entity target, Entity source, bool beingShotAt)
        {
            Target = target;
            Source = source;
            BeingShotAt = beingShotAt;
        }

        /// <summary>
        /// Produces BeingAttackedEvent(entity: ..., source: ..., beingShotAt: ...), using each
        /// entity's own ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}(entity: {1}, source: {2}, beingShotAt: {3})", nameof(BeingAttackedEvent), Target, Source, BeingShotAt);
        }
    }
}
