using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// Applies the chosen difficulty to the entities that get a difficulty state.
    /// </summary>
    public interface IDifficultySystem : IGameworldSystem, IEventListener<ComponentAddedEvent<DifficultyStateComponent>>
    {
    }
}
