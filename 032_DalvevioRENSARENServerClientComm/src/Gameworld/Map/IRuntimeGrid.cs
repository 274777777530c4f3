/*
 * Runtime map grid: indexes cells by integer position, exposes cell length, dimensions and
 * obstacle thresholds, and converts between cell and world coordinates through
 * IGridCoordinateMapper. It listens for component-removed, entity-spawned and state-change events,
 * and Update takes a single entity. The two closest-free-position searches filter candidates
 * through link conditions and can optionally ignore static entities and cell properties.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IRuntimeGrid : IGridCoordinateMapper,
        IEventListener<ComponentRemovedEvent>,
        IEventListener<EntitySpawnedEvent>,
        IEventListener<StateChangeEvent>
    {
        IRuntimeGridCell this[IntVector2D position] { get; }

        float CellLength { get; }

        IntVector2D Dimensions { get; }

        IGameObstacleThresholds ObstacleThresholds { get; }

        void Update(Entity entity);

        List<Entity> GetEntitiesFromPosition(IntVector2D position);


        IntVector2D GetClosestFreePosition(IntVector2D position, bool ignoreStaticEntitiesAndCellProperties, List<ILinkValidCondition> conditions);

        IntVector2D GetClosestFreePositionWithoutOriginal(IntVector2D position, bool ignoreStaticEntitiesAndCellProperties, List<ILinkValidCondition> conditions);
    }
}
