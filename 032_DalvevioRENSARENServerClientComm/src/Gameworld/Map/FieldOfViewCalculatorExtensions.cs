/*
 * Reads an entity's position, view direction, near detection range, passive view angle and
 * side-step angle, then runs the calculator's full ComputeFov with them. If the entity lacks
 * either a status container or a position component, it logs at info level and returns an empty
 * FovResult.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public static class FieldOfViewCalculatorExtensions
    {
        public static FovResult ComputeFov(this IFieldOfViewCalculator self, Entity entity)
        {
            if (!entity.TryGetComponent<StatusValueContainer>(out var stats))
            {
                Logger.Debug.Info($"Unable to retreive StatusValueContainer Component of entity '{entity}'");
                return new FovResult();
            }

            if (!entity.TryGetComponent<IPositionComponent>(out var positionComponent))
            {
                Logger.Debug.Info($"Unable to retreive Position Component of entity '{entity}'");
                return new FovResult();
            }

            // Only the near detection range is used as the ray radius. Values are truncated to
            // int, and missing ones become 0.
            var range = (int) entity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualNearDetectionRange, 0);
            var angle = (int) entity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualDetectionPassiveAngle, 0);
            var sideStepAngle = (int) entity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.SideStepViewAngle, 0);

            var tilePosition = positionComponent.GridPosition;
            var direction = positionComponent.ViewDirection;

            return self.ComputeFov(entity, tilePosition, direction, range, angle, sideStepAngle);
        }
    }
}
