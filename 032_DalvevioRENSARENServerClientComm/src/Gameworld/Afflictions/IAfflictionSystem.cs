/*
 * Declares affliction handling for entities and joins the event system through
 * IEventSystemInterest. Add turns an affliction id into an AfflictionStateComponent, which the
 * other calls take back to look it up, set its state, escalate it, step it down or remove it.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions
{
    public interface IAfflictionSystem : IEventSystemInterest
    {
        void Remove(Entity entity, AfflictionStateComponent afflictionState);
        void SetState(Entity target, AfflictionStateComponent aff, int stateId);
        AfflictionStateComponent Add(Entity entity, int afflictionId) ;
        AfflictionStateComponent GetById(Entity entity, int id);
        bool EscalateToNextState(Entity entity, AfflictionStateComponent afflictionState);
        void DeescalateOrRemoveCompletely(Entity entity, AfflictionStateComponent afflictionState);
    }
}
