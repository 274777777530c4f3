using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    /// <summary>
    /// Tracks the light areas of the entities that carry a light area component.
    /// </summary>
    public interface ILightAreaSystem : IEventListener<ComponentAddedEvent<ALightAreaComponent>>, IEventListener<ComponentRemovedEvent>
    {
    }
}
