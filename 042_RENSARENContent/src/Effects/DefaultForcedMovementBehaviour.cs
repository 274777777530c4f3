/*
 * Moves an entity by force with no animation or timeline events. Each Update before End advances
 * the position through the base class, and End stops the movement once; after that, both calls do
 * nothing.
 */
namespace RENSAREN.Content.Effects
{
    using ServerClientCommons.Interfaces.VisualGameworld.Timelines;

    using RENSAREN.UnityCommons.Interfaces.Visualization;

    internal class DefaultForcedMovementBehaviour : AForcedMovementBehaviour
    {
        public DefaultForcedMovementBehaviour(ForcedMovementConfiguration configuration, ITimelineEntity timelineEntity, string visualizationHint)
            : base(configuration, timelineEntity, visualizationHint)
        {

        }

        public override void Update(float normalizedTime)
        {
            if(Ended)
                return;

            UpdatePosition(normalizedTime);
        }

        public override void End()
        {
            if(Ended)
                return;

            EndMovement();
            Ended = true;
        }
    }
}
