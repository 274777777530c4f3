/*
 * Keeps the runtime grid in step with entity components. It asks the grid to re-evaluate an entity
 * when an occupation or interaction component is added. It does the same when a position,
 * occupation or interaction component is removed. All grid work goes through the gameworld
 * instance passed to the constructor.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
  public class TileOccupationSystem : ITileOccupationSystem, IEventSystemInterest,
    IEventListener<ComponentAddedEvent<TileOccupationComponent>>,
    IEventListener<ComponentRemovedEvent>,
    IEventListener<ComponentAddedEvent<TileInteractionComponent>>
  {
    private readonly IGameworldInstance mGameworldInstance;

    public TileOccupationSystem(IGameworldInstance instance)
    {
      mGameworldInstance = instance;
    }

    public void On(ComponentAddedEvent<TileOccupationComponent> eventData)
    {
      mGameworldInstance.RuntimeGrid.Update(eventData.Entity);
    }

    public void On(ComponentRemovedEvent eventData)
    {
      // Removals of unrelated components are ignored, so the grid is only refreshed when data it
      // depends on goes away.
      if (eventData.Component is IPositionComponent || eventData.Component is TileOccupationComponent || eventData.Component is TileInteractionComponent)
        mGameworldInstance.RuntimeGrid.Update(eventData.Entity);
    }

    public void On(ComponentAddedEvent<TileInteractionComponent> eventData)
    {
      mGameworldInstance.RuntimeGrid.Update(eventData.Entity);
    }
  }
}
