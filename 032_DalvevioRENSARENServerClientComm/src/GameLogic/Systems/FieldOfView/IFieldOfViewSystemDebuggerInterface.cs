/*
 * Hooks a debugger can implement to follow a field of view calculation step by step: the start and
 * end of a calculation, each single view with its bounding box, each grid position tested for
 * range and angle, and each line of sight check down to the individual links.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView
{
    public interface IFieldOfViewSystemDebuggerInterface
    {
        /// <summary>
        /// Receives the side steps considered for the view together with the origin, direction,
        /// range, view angle and side step angle.
        /// </summary>
        void OnStartCalculateFieldOfView(IntVector2D origin, IntVector2D direction, int range, int angle, int sideStepAngle, IEnumerable<SideStepResult> sideSteps);
        void OnEndCalculateFieldOfView();
        void OnCalculateSingleFieldOfView(IntVector2D origin, IntVector2D direction, int range, int angle, int xMin, int xMax, int yMin, int yMax);
        /// <summary>
        /// The dx and dy offsets are passed along with x and y, and isNotInRange carries the result
        /// of the range test for that position.
        /// </summary>
        void OnCalculatePosition(int x, int y, int dx, int dy, bool isNotInRange);
        /// <summary>
        /// Both dot values are given, so an observer can compare the view cone's limit with the
        /// target's angle; isOutOfAngle carries the outcome.
        /// </summary>
        void OnCalculatePositionDirectionToTarget(Vector2D viewDirectionNormalized, Vector2D directionToTarget, float viewAngleDot, float targetAngleDot, bool isOutOfAngle);
    
        /// <summary>
        /// Reports the grid and world endpoints, the ray origin and normal, and the links that will
        /// be tested.
        /// </summary>
        void OnHasLineOfSight(
            IntVector2D sourcePosition,
            IntVector2D targetPosition,
            Vector3D worldSource,
            Vector3D targetPos,
            Vector3D rayCastOrigin,
            Vector3D rayCastNormal,
            List<IRuntimeGridLink> linksToCheck);

        /// <summary>
        /// Reports one link tested against the line of sight ray: the hit distance, the hit point
        /// and whether the link blocks.
        /// </summary>
        void OnHasLineOfSightLink(
            IRuntimeGridLink link,
            float intersectionDistance,
            Vector3D intersectionPoint,
            bool isBlocking);
    }
}
