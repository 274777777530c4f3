/*
 * Extension helpers that read an entity's height from its TileVisibilityComponent at a grid
 * position, measured relative to the entity's own grid position. A null entity or a missing
 * component gives EntityHeight.Zero.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public static class Physique
    {
        public static EntityHeight GetEntityHeightAtRoot(this Entity entity)
        {
            if (entity == null)
            {
                return EntityHeight.Zero;
            }

            IPositionComponent positionComponent;
            if (entity.TryGetComponent(out positionComponent))
            {
                // The root is the entity's own grid position, so the offset passed on is zero.
                return GetEntityHeight(entity, positionComponent.GridPosition);
            }
            return EntityHeight.Zero;
        }

        public static EntityHeight GetEntityHeight(Entity entity, IntVector2D atPosition)
        {
            if (entity == null)
            {
                return EntityHeight.Zero;
            }

            TileVisibilityComponent tileVisibilityComponent;
            IPositionComponent positionComponent;
            if (entity.TryGetComponent(out tileVisibilityComponent)
                && entity.TryGetComponent(out positionComponent))
            {
                var gridPosition = positionComponent.GridPosition;
                // For example, an entity at (3,4) asked about (4,4) looks up its height at offset
                // (1,0).
                var offsetToPosition = atPosition - gridPosition;
                return new EntityHeight(tileVisibilityComponent.GetHeight(offsetToPosition));
            }

            return EntityHeight.Zero;
        }
    }
}
