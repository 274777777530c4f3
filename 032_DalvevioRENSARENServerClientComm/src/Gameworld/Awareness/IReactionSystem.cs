/*
 * Declares how entities react and how aware they are, and joins the event system. It offers level
 * checks for suspicious, alarmed and pacified, bool-returning reactions to sight, context and
 * noise, a camera source setter, and a comparison of two entities' awareness against a minimum
 * difference.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness
{
    public interface IReactionSystem : IEventSystemInterest
    {
        bool IsAtLeastSuspicious(Entity entity);

        bool IsAtLeastAlarmed(Entity entity);

        bool IsAtLeastPacified(Entity entity);

        void SetCameraSourceEntity(Entity source);

        bool ReactToVisual(Entity source, Entity target, VisualReaction visualReaction);

        bool ReactToContext(ReactionContext context);

        bool TryReactToNoise(Entity hearingEntity, HearingComponent hearingComponent, NoiseData noiseData);

        bool IsEntityMoreAwareThen(Entity entity, Entity other, int minAwarenessDifference);
    }
}
