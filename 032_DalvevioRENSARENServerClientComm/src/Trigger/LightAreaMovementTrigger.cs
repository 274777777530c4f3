/*
 * Movement trigger whose area is the light of a light source entity. An entity may enter a tile
 * only when a point on that tile lies inside the light's sphere or cone and the light source has
 * line of sight to the tile. Two points are tested per tile, one a fixed height above the tile and
 * one at the entity's root height above it, and a hit on either is enough. The shape tests are
 * public static helpers working on world-space vectors with Y as the up axis.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;
using System;
using Vector3D = RENSAREN.Core.Compatibility.Math.Vector3D;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class LightAreaMovementTrigger : ARuntimeMovementTrigger
    {
        private readonly Entity mLightSourceEntity;
        private readonly ALightAreaComponent mLightAreaComponent;

        public LightAreaMovementTrigger(IMovementTriggerDefinition movementTriggerDefinition, IGameworldInstance gameworldInstance) :
            base(movementTriggerDefinition, gameworldInstance)
        {
            // Only a LightAreaMovementTriggerDefinition supplies a light source; for any other
            // definition both light fields stay null.
            var lightAreaMovementTriggerDefinition = movementTriggerDefinition as LightAreaMovementTriggerDefinition;
             if (lightAreaMovementTriggerDefinition != null)
             {
                mLightSourceEntity = lightAreaMovementTriggerDefinition.LightSource;
                mLightSourceEntity.TryGetComponent(out mLightAreaComponent);
             }
        }

        protected override bool CheckIfEntityIsAllowedToEnter(Entity entity, IntVector2D position)
        {
            // Height above the tile surface, in tiles, of the first test point.
            const float targetHeightTiles = 0.6f;

            var runtimeGrid = GameworldInstance.RuntimeGrid;

            var lightSourcePosition = mLightAreaComponent.LogicWorldPosition.ToVector3D();

            var tileWorldPosition = runtimeGrid.MapToWorldCoordinates(position);

            // Grid X and Y map to world X and Z here; the tile height plus an offset gives the
            // world Y.
            var targetPositionOnTopOfTheTile = 
                new Vector3D(tileWorldPosition.X, runtimeGrid[position].Height + targetHeightTiles, tileWorldPosition.Y);

            var targetPositionAtModelRoot =
                new Vector3D(tileWorldPosition.X, runtimeGrid[position].Height + EntityHeight.FromEntityRoot(entity), tileWorldPosition.Y);

            // A light component that is neither a sphere nor a cone skips the shape test, which
            // leaves only the line-of-sight check.
            if (mLightAreaComponent is LightSphereAreaComponent)
            {
                if (!IsPointInSphere(targetPositionOnTopOfTheTile, lightSourcePosition,
                    mLightAreaComponent.LightRange) && !IsPointInSphere(targetPositionAtModelRoot, lightSourcePosition,
                        mLightAreaComponent.LightRange))
                {
                    return false;
                }
            }
            else if (mLightAreaComponent is LightConeAreaComponent)
            {
                var lightConeAreaComponent = mLightAreaComponent as LightConeAreaComponent;
                var lightDirection =
                    new Vector3D(lightConeAreaComponent.LightDirection.X, lightConeAreaComponent.LightDirection.Y,
                        lightConeAreaComponent.LightDirection.Z).Normalize();

                if (!IsPointInCone(targetPositionOnTopOfTheTile, lightSourcePosition, lightDirection,
                    mLightAreaComponent.LightRange, lightConeAreaComponent.LightAngle) &&
                        !IsPointInCone(targetPositionAtModelRoot, lightSourcePosition, lightDirection,
                            mLightAreaComponent.LightRange, lightConeAreaComponent.LightAngle))
                {
                    return false;
                }
            }

            var lightSourceLosInfo = LosEntity.FromEntity(mLightSourceEntity);
            // The light's LOS height is its world Y minus the height of the tile beneath it, so
            // line of sight starts at the light's actual height.
            lightSourceLosInfo.Height = new EntityHeight(lightSourcePosition.Y - runtimeGrid[lightSourceLosInfo.Position].Height);

            var targetLosInfo = LosEntity.FromEntity(entity);
            // The target is evaluated at the tested tile, not at the entity's current position.
            targetLosInfo.Position = position;

            //see if the target tile is in LOS.
            return GameworldInstance.LineOfSightEvaluator.Evaluate(lightSourceLosInfo, targetLosInfo, int.MaxValue);
        }

        public static bool IsPointInCone(Vector3D targetPosition, Vector3D lightSourcePosition, Vector3D lightDirection,
            float lightRange, float lightAngle)
        {
            // cornerPoint is the centre of the cone's base, lightRange along the normalized
            // direction from the apex.
            var cornerPoint = lightSourcePosition + (lightRange * lightDirection);
            var vec3Origin = targetPosition - lightSourcePosition;
            var dist = Math.Sqrt(vec3Origin.SquaredAbs());

            // The normalized offset dotted with the axis and scaled by the distance is the point's
            // distance along the axis; beyond lightRange the point lies past the base.
            if (Vector3D.DotProduct(vec3Origin.Normalize(), lightDirection) * dist > lightRange)
            {
                return false;
            }

            // Base radius from the full opening angle in degrees: angle 90 and range 10 give
            // tan(45°) · 10 = 10.
            var radius = (float)Math.Tan((lightAngle / 2f) * (Math.PI / 180.0)) * (lightRange);
            var vectorToPoint = (targetPosition - cornerPoint).Normalize();

            // vec1 is perpendicular to the axis and to the direction from base centre to target;
            // vec2 lies in the base plane toward the target's side, so cornerPoint + vec2 * radius
            // is the rim point nearest the target.
            var vec1 = Vector3D.CrossProduct(vectorToPoint, lightDirection * -1f).Normalize();
            var vec2 = Vector3D.CrossProduct(lightDirection * -1f, vec1).Normalize();
            // vecNormal is the normal of the plane through the apex along that rim edge, facing
            // the axis; a non-negative dot product puts the target on the inner side.
            var vecNormal = Vector3D.CrossProduct((cornerPoint + vec2 * radius - lightSourcePosition).Normalize(), vec1).Normalize();

            return (Vector3D.DotProduct(vec3Origin.Normalize(), vecNormal) >= 0);
        }

        public static bool IsPointInSphere(Vector3D targetPosition, Vector3D lightSourcePosition, float lightRange)
        {
            // Inclusive: a point exactly lightRange from the source counts as lit.
            return ((targetPosition - lightSourcePosition).Abs() <= lightRange);
        }
    }
}
