/*
 * Collects an entity's grid position, view direction, height, view ranges, view angles and
 * line-of-sight data into one object for visibility checks. Values it cannot read are logged and
 * left at their defaults.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class EntitySightParameters : IEntitySightParameters
    {
        public EntityHeight EntityHeight;
        public IntVector2D ViewDirection;

        /// <summary>
        /// Leaves every value at its default, so the caller must set the fields and properties.
        /// </summary>
        public EntitySightParameters()
        {
        }

        public EntitySightParameters(Entity entity)
        {
            if (entity.TryGetComponent<IPositionComponent>(out var positionComponent))
            {
                // Without a position component, Position and ViewDirection stay at their default
                // vectors.
                Position = positionComponent.GridPosition;
                ViewDirection = positionComponent.ViewDirection;
            }
            else
            {
                Logger.Debug.Error($"Unable to retreive {"IPositionComponent"} of entity '{entity}'");
            }

            if (!entity.TryGetComponent<TileVisibilityComponent>(out var tileVisibilityComponent))
            {
                Logger.Debug.Error($"Unable to retreive {"TileVisibilityComponent"} of entity '{entity}'");
            }

            EntityHeight = Physique.GetEntityHeightAtRoot(entity);

            if (entity.TryGetComponent<StatusValueContainer>(out var stats))
            {
                // Status values are cast to int, which truncates toward zero, so a range of 4.7
                // becomes 4. A missing value yields 0.
                ViewRangeNear = (int) stats.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.VisualNearDetectionRange, 0);
                ViewRangeFar = (int) stats.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.VisualFarDetectionRange, 0);
                ViewAngle = (int) stats.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.VisualDetectionPassiveAngle, 0);
                SideStepAngle = (int) stats.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.SideStepViewAngle, 0);
            }
            else
            {
                Logger.Debug.Error($"Unable to retreive StatusValueContainer Component of entity '{entity}'");
            }

            LosEntity = LosEntity.FromEntity(entity);
        }

        public IntVector2D Position { get; set; }
        public int ViewRangeNear { get; set; }
        public int ViewRangeFar { get; set; }
        public int ViewAngle { get; set; }
        public int SideStepAngle { get; set; }
        public LosEntity LosEntity { get; set; }
    }
}
