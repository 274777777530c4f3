/*
 * Lets game code ask sight questions about Entity objects instead of raw LosEntity values. Each
 * helper reads the viewer's EntitySightParameters through GetParameters, builds LosEntity values
 * for viewer and target, and forwards to the evaluator's Evaluate or EvaluateWithSideStepping.
 * Entity targets are tested at every visibility position the target offers, and the first
 * satisfied result wins. Checks without side steps use ViewRangeNear. Entity-to-entity checks with
 * side steps use ViewRangeFar, which the ViewRange variants overwrite on the parameter object
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public static class LineOfSightEvaluatorExtensions
    {

        /// <summary>
        /// The target position is treated as height zero. The two-argument LosEntity constructor
        /// passes no side-stepping component on to the side-step evaluator, unlike the detailed
        /// variant below.
        /// </summary>
        public static bool EntitySeesPositionWithSideStepping(this ILineOfSightEvaluator self, Entity entity, IntVector2D targetPosition)
        {
            EntitySightParameters p = self.GetParameters(entity);
            var sourceEntity = new LosEntity(p.Position, p.EntityHeight);
            var targetEntity = new LosEntity(targetPosition, EntityHeight.Zero);
            return self.EvaluateWithSideStepping(sourceEntity, targetEntity, p.ViewDirection, p.ViewRangeNear, p.ViewAngle, p.SideStepAngle).IsSatisfied;
        }
        
        /// <summary>
        /// No side steps and ViewRangeNear. A failure comes back only as false, since
        /// EntityEvaluate reduces every miss to Invalid.
        /// </summary>
        public static bool EntitySeesEntity(this ILineOfSightEvaluator self, Entity entity, Entity target)
        {
            EntitySightParameters p = self.GetParameters(entity);
            return self.EntityEvaluate(entity, target, p).IsSatisfied;
        }

        public static bool EntitySeesEntityWithSideStepping(this ILineOfSightEvaluator self, Entity entity, Entity target)
        {
            EntitySightParameters p = self.GetParameters(entity);
            return self.EntityEvaluateWithSideStepping(entity, target, p).IsSatisfied;
        }

        /// <summary>
        /// Sets ViewRangeFar on the parameter object just built by GetParameters before it is used.
        /// </summary>
        public static bool EntitySeesEntityWithSideSteppingAndViewRange(this ILineOfSightEvaluator self, Entity entity, Entity target, int viewRange)
        {
            EntitySightParameters p = self.GetParameters(entity);
            p.ViewRangeFar = viewRange;

            return self.EntityEvaluateWithSideStepping(entity, target, p).IsSatisfied;
        }
        
        public static ILineOfSightResult EntitySeesEntityWithSideSteppingDetailedAndViewRange(this ILineOfSightEvaluator self, Entity entity, Entity target, int viewRange)
        {
            EntitySightParameters p = self.GetParameters(entity);
            p.ViewRangeFar = viewRange;

            return self.EntityEvaluateWithSideStepping(entity, target, p);
        }

        public static ILineOfSightResult EntitySeesEntityWithSideSteppingDetailed(this ILineOfSightEvaluator self, Entity entity, Entity target)
        {
            EntitySightParameters p = self.GetParameters(entity);
            return self.EntityEvaluateWithSideStepping(entity, target, p);
        }

        /// <summary>
        /// Each visibility position gets its own target height from EntityHeight.FromEntity. When
        /// all of them fail, the last attempt's result is returned, so callers see that position's
        /// failure (for example OutOfRange).
        /// </summary>
        private static ILineOfSightResult EntityEvaluateWithSideStepping(this ILineOfSightEvaluator self, Entity entity, Entity target, EntitySightParameters p)
        {
            List<IntVector2D> visibilityPositions = GetVisibilityPositions(target, entity);

            ILineOfSightResult lineOfSightResult = null;
            foreach (IntVector2D visibilityPosition in visibilityPositions)
            {
                var LosEntity = new LosEntity(visibilityPosition,
                    EntityHeight.FromEntity(target, visibilityPosition));

                lineOfSightResult = self.EvaluateWithSideStepping(p.LosEntity, LosEntity, p.ViewDirection, p.ViewRangeFar,
                    p.ViewAngle, p.SideStepAngle);

                if (lineOfSightResult.IsSatisfied)
                {
                    return lineOfSightResult;
                }
            }
            return lineOfSightResult ?? LineOfSightResult.Invalid;
        }

        /// <summary>
        /// Unlike the side-stepping path, a complete failure always returns the shared Invalid
        /// result and drops the individual results.
        /// </summary>
        private static ILineOfSightResult EntityEvaluate(this ILineOfSightEvaluator self, Entity entity, Entity target,
            EntitySightParameters p)
        {
            List<IntVector2D> visibilityPositions = GetVisibilityPositions(target, entity);

            foreach (IntVector2D visibilityPosition in visibilityPositions)
            {
                var LosEntity = new LosEntity(visibilityPosition,
                    EntityHeight.FromEntity(target, visibilityPosition));
                ILineOfSightResult lineOfSightResult = self.Evaluate(p.LosEntity, LosEntity, p.ViewDirection, p.ViewRangeNear,
                    p.ViewAngle);
                if (lineOfSightResult.IsSatisfied)
                {
                    return lineOfSightResult;
                }
            }

            return LineOfSightResult.Invalid;
        }


        /// <summary>
        /// The first argument is the entity being looked at and the second is the viewer, so
        /// callers pass (target, viewer). Without a TileVisibilityComponent, or when it returns no
        /// positions, the list holds the target's own grid position alone.
        /// </summary>
        private static List<IntVector2D> GetVisibilityPositions(Entity entity, Entity source)
        {
            TileVisibilityComponent component;
            if (entity.TryGetComponent(out component))
            {
                List<IntVector2D> visibilityPositions = component.GetVisibilityPositions(entity.GetAgentGridPosition(), source.GetAgentGridPosition());
                if (visibilityPositions.Any())
                {
                    return visibilityPositions;
                }
            }
            return new List<IntVector2D>
                                                                         {
                                                                             entity.GetAgentGridPosition(),
                                                                         };
        }

        /// <summary>
        /// Unlike EntitySeesPositionWithSideStepping, this one passes the entity's
        /// SideSteppingComponent to the viewer so side-step candidates can use it, and returns the
        /// full result.
        /// </summary>
        public static ILineOfSightResult EntitySeesPositionWithSideSteppingDetailed(this ILineOfSightEvaluator self,
            Entity entity, IntVector2D targetPosition)
        {
            EntitySightParameters p = self.GetParameters(entity);
            var sourceEntity = new LosEntity(p.Position, p.EntityHeight, entity.GetComponent<SideSteppingComponent>());
            var targetEntity = new LosEntity(targetPosition, EntityHeight.Zero);
            return self.EvaluateWithSideStepping(sourceEntity, targetEntity, p.ViewDirection, p.ViewRangeNear,
                p.ViewAngle, p.SideStepAngle);
        }
    }
}
