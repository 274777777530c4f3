/*
 * Manages which state an entity's StateComponent is in: it initialises the component, switches to
 * a state by id, and removes the current state. Each change returns a StateChanges. ActivitySystem
 * has a setter, so it can be supplied after the system is created.
 */
using Dalvevio.GameLogic.Framework;

using Dalvevio.Events;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public interface IStateSystem : IEventSystemInterest
    {
        IActivitySystem ActivitySystem { get; set; }
        StateChanges ChangeState(Entity entity, StateComponent component, int newStateId);
        StateChanges RemoveCurrentState(Entity entity, StateComponent component);
        void InitStateComponent(Entity entity, StateComponent component);
    }
}
