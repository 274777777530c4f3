/*
 * Closed-form projectile formulas under constant gravity without drag, with Y up and angles in
 * degrees. One group solves for launch speed or angle. Another evaluates a given TrajectoryResult
 * for position, duration, impact angle and speed. ApproximateTrajectoryLength samples points along
 * the arc and sums the chord lengths. GRAVITY is the g used in every formula.
 */
using System;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory
{
    public static class TrajectoryUtility
    {
        public const float GRAVITY = 49.05f;
        public const double DEG2RAD = Math.PI / 180.0;
        public const double RAD2DEG = 180.0 / Math.PI;

        public static float GetThrowSpeedForMaxDistance(float maxDistance, float startHeight, float endHeight)
        {
            // On level ground 45 degrees gives the greatest range for a given speed, so this
            // yields the smallest speed reaching maxDistance. This holds exactly only when start
            // and end heights match.
            return GetSpeed(maxDistance, 45, startHeight, endHeight);
        }

        public static float GetSpeed(float distance, float angle, float startHeight, float endHeight)
        {
            // Solves y = x·tanθ − g·x²/(2v²cos²θ) for v, using 1 + tan²θ = 1/cos²θ. distance·tanθ
            // must exceed endHeight − startHeight, or the root gives NaN. Example: distance 10,
            // 45°, equal heights gives v² = 9810/20 = 490.5, v ≈ 22.15.
            return (float)Math.Sqrt((GRAVITY * distance * distance * (1 + Math.Tan(angle * DEG2RAD) * Math.Tan(angle * DEG2RAD))) / (2 * (-endHeight + startHeight + distance * Math.Tan(angle * DEG2RAD))));
        }

        public static float GetMinThrowAngleForDistanceWithAltitude(float x, float y, float speed)
        {
            // The two roots of the quadratic in tanθ are the low and high arcs that reach
            // horizontal distance x at height y; the smaller is returned. A negative discriminant
            // means the point is out of reach, and NaN then propagates through Math.Min. An x of 0
            // divides by zero.
            var angle1 = Math.Atan((Math.Pow(speed, 2) + Math.Sqrt(Math.Pow(speed, 4) - GRAVITY * (GRAVITY * Math.Pow(x, 2) + 2 * y * Math.Pow(speed, 2)))) / (GRAVITY * x)) * RAD2DEG;
            var angle2 = Math.Atan((Math.Pow(speed, 2) - Math.Sqrt(Math.Pow(speed, 4) - GRAVITY * (GRAVITY * Math.Pow(x, 2) + 2 * y * Math.Pow(speed, 2)))) / (GRAVITY * x)) * RAD2DEG;
            return (float)Math.Min(angle1, angle2);
        }

        public static Vector3D GetPosAt(Vector3D startPoint, Vector3D direction, float speed, float angle, float x)
        {
            double angleRad = angle * DEG2RAD;
            // Trajectory equation at horizontal distance x. direction should be the unit
            // horizontal vector so that x is measured in world units.
            double y = x * Math.Tan(angleRad) - GRAVITY * (Math.Pow(x, 2)) / (2 * (speed * Math.Cos(angleRad)) * (speed * Math.Cos(angleRad)));
            // Despite its name, height holds the point on the straight line, and only its Y is
            // then offset by the arc.
            var height = startPoint + x * direction;
            return new Vector3D(height.X, height.Y + (float)y, height.Z);
        }

        public static Vector3D GetPosAtTime(Vector3D startPoint, Vector3D endPoint, float speed, float angle, float t)
        {
            double angleRad = angle * DEG2RAD;
            // Parametric in time: height y0 + v·t·sinθ − g·t²/2 and horizontal distance v·t·cosθ.
            // endPoint supplies only the direction, so the landing spot follows from speed and
            // angle.
            double height = startPoint.Y + speed * t * Math.Sin(angleRad) - 0.5f * GRAVITY * Math.Pow(t, 2);
            double xz = speed * t * Math.Cos(angleRad);

            var horizontalDirection = endPoint - startPoint;
            horizontalDirection = new Vector3D(horizontalDirection.X, 0, horizontalDirection.Z);
            horizontalDirection = horizontalDirection.Normalize();

            var xzVec3 = startPoint + (float)xz * horizontalDirection;
            return new Vector3D(xzVec3.X, (float)height, xzVec3.Z);
        }

        public static float GetTrajectoryDuration(TrajectoryResult trajectoryResult)
        {
            float yDelta = trajectoryResult.StartPosition.Y - trajectoryResult.EndPosition.Y;
            // Positive root of y0 + v·sinθ·t − g·t²/2 = yEnd, with Δy = start − end. Example: v
            // 22.15 at 45° with equal heights gives 2·15.66/49.05 ≈ 0.64.
            return (float)(trajectoryResult.Speed * Math.Sin(trajectoryResult.Angle * DEG2RAD) / GRAVITY + (Math.Sqrt(Math.Pow(trajectoryResult.Speed, 2) * Math.Pow(Math.Sin(trajectoryResult.Angle * DEG2RAD), 2) + 2 * GRAVITY * yDelta) / GRAVITY));
        }

        public static float GetAngleOfImpact(TrajectoryResult trajectoryResult)
        {
            float yDelta = trajectoryResult.StartPosition.Y - trajectoryResult.EndPosition.Y;
            double angleRad = trajectoryResult.Angle * DEG2RAD;
            // Arctangent of vertical landing speed, sqrt(v²sin²θ + 2gΔy), over the constant
            // horizontal speed v·cosθ, as a positive angle below horizontal. With equal heights it
            // equals the launch angle.
            return (float)(Math.Atan(Math.Sqrt(Math.Pow(trajectoryResult.Speed, 2) * Math.Pow(Math.Sin(angleRad), 2) + 2 * GRAVITY * yDelta)
                / (trajectoryResult.Speed * Math.Cos(angleRad))) * RAD2DEG);
        }

        public static float VelocityAtDistanceX(TrajectoryResult result, float x)
        {
            double angleRad = result.Angle * DEG2RAD;
            // The squared horizontal and vertical velocity components summed at time x/(v·cosθ)
            // reduce to v² − 2g·x·tanθ + (g·x/(v·cosθ))².
            return (float)(Math.Sqrt(Math.Pow(result.Speed, 2) - 2 * GRAVITY * x * Math.Tan(angleRad) + Math.Pow((GRAVITY * x / (result.Speed * Math.Cos(angleRad))), 2)));
        }

        public static float ApproximateTrajectoryLength(TrajectoryResult result)
        {
            float distance = 0;
            // The stored length is reset to 0 before sampling.
            result.TrajectoryLength = distance;
            var lastPosition = result.StartPosition;
            var xzDirection = new Vector3D(result.EndPosition.X - result.StartPosition.X, 0, result.EndPosition.Z - result.StartPosition.Z);
            var maxDistance = xzDirection.Abs();
            // Samples every 0.1 horizontal units, so 1.05 gives 10 points at step 0.105. Under 0.1
            // the count is 0, step becomes infinite or NaN, the loop does not run and the length
            // is 0.
            int pointCount = (int) (maxDistance / 0.1f);
            var step = maxDistance / pointCount;
            for (int i = 0; i < pointCount; ++i)
            {
                // i runs to pointCount − 1, so the sum covers the arc from the start to the last
                // sample at (pointCount − 1)·step. The first iteration samples the start itself
                // and adds 0.
                var distanceX = i * step;
                var pos = TrajectoryUtility.GetPosAt(result.StartPosition, xzDirection.Normalize(), result.Speed, result.Angle, distanceX);
                var distanceStep = (pos - lastPosition).Abs();
                distance += distanceStep;
                lastPosition = pos;
            }

            result.TrajectoryLength = distance;
            return distance;
        }
    }
}
