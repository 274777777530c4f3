/*
 * Shows the most recently logged trajectory in the Unity scene. Each frame, Update polls
 * TrajectoryLogger. When its HasChanged flag is set, Update rebuilds the sample-point markers,
 * copies the result's parameters into the inspector fields and then clears the flag. Update also
 * draws squares over the logged path cells and a green curve: the first trajectory alone, or, if a
 * bounce exists, the bounce curve plus an arc linking the two end points. Markers are tracked in
 * mMarker and destroyed before each rebuild.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class TrajectoryDebugVisualization : MonoBehaviour
    {
        /// <summary>
        /// Every marker created by CreateMarker is kept here so that ClearMarker can destroy it
        /// before the next rebuild.
        /// </summary>
        private readonly List<GameObject> mMarker = new List<GameObject>();

        /// <summary>
        /// UpdateMarker fills these fields from the logged results for display in the inspector. Of
        /// the fields declared here, only BounceHeightFactor is read by the drawing code.
        /// </summary>
        [HeaderAttribute("Original Trajectory")]
        [UsedImplicitlyAttribute]
        public string ThrowStyle;

        [UsedImplicitlyAttribute]
        public float Angle;

        [UsedImplicitlyAttribute]
        public float Speed;

        [UsedImplicitlyAttribute]
        public float AngleOfImpact;

        [UsedImplicitlyAttribute]
        public float TrajectoryLength;

        [UsedImplicitlyAttribute]
        public Vector3 EndPosition;
    
        [UsedImplicitlyAttribute]
        public TrajectoryBlockType BlockType;

        [UsedImplicitlyAttribute]
        public bool DrawTrajectory;
    
        [HeaderAttribute("BounceTrajectory")]
        [UsedImplicitlyAttribute]
        public string BounceThrowStyle;

        [UsedImplicitlyAttribute]
        public float BounceAngle;

        [UsedImplicitlyAttribute]
        public float BounceSpeed;

        [UsedImplicitlyAttribute]
        public float BounceAngleOfImpact;
    
        [UsedImplicitlyAttribute]
        public float BounceTrajectoryLength;

        [UsedImplicitlyAttribute]
        public Vector3 BounceEndPosition;
    
        [UsedImplicitlyAttribute]
        public TrajectoryBlockType BounceBlockType;

        [UsedImplicitlyAttribute]
        public bool DrawBounceTrajectory;

        /// <summary>
        /// Scales the arc height in DrawIntermediateBound. 1 keeps the height derived from the
        /// impact angle, and 0 flattens the control point to p1's height.
        /// </summary>
        [UsedImplicitlyAttribute]
        public float BounceHeightFactor = 1f;

        private TrajectoryResult mBounceTrajectoryResult;
        private TrajectoryResult mTrajectoryResult;

        // Use this for initialization
        void Start()
        {
            // Markers are parented here and then placed by world position, so at the origin their
            // local and world positions match as long as this object is not rotated or scaled.
            transform.position = Vector3.zero;
        }

        // Update is called once per frame
        void Update()
        {
            // HasChanged is shared logger state, cleared only after the rebuild, so this component
            // processes each logged change once.
            if (TrajectoryLogger.HasChanged)
            {
                UpdateMarker();
                TrajectoryLogger.HasChanged = false;
            }

            if (TrajectoryLogger.TrajectoryResults != null && TrajectoryLogger.TrajectoryResults.TrajectoryPath != null)
            {
                foreach (IRuntimeGridLink link in TrajectoryLogger.TrajectoryResults.TrajectoryPath)
                {
                    // Grid X and Y map to world x and z. Adding 0.5 centers the square in a unit
                    // cell, and adding 0.1 lifts it above the cell height, e.g. cell (3, 4) at
                    // height 1 gives (3.5, 1.1, 4.5).
                    DebugUtilities.DrawSquare(
                        new Vector3(link.Cell.Position.X + 0.5f, link.Cell.Height + 0.1f, link.Cell.Position.Y + 0.5f), 0.5f,
                        Color.blue);
                }
            }

            if (mTrajectoryResult != null)
            {
                // With a bounce, the bounce curve and the connecting arc are drawn instead of the
                // first trajectory's curve.
                if (mTrajectoryResult.BounceTrajectory != null)
                {
                    DrawCurve(mTrajectoryResult.BounceTrajectory);
                    DrawIntermediateBound();
                }
                else
                {
                    DrawCurve(mTrajectoryResult);
                }
            }
        }

        /// <summary>
        /// Draws a quadratic Bezier arc from the bounce trajectory's end position to the first
        /// trajectory's end cell. Its control point lies above the horizontal midpoint, raised over
        /// p1 by half the horizontal distance times tan of the bounce impact angle times
        /// BounceHeightFactor. Example: a distance of 4 and a 45 degree impact give a control point
        /// 2 above p1 and 80 segments.
        /// </summary>
        private void DrawIntermediateBound()
        {
            if (mTrajectoryResult == null || mBounceTrajectoryResult == null || !mTrajectoryResult.WasSuccessfull ||
                !mBounceTrajectoryResult.WasSuccessfull)
            {
                return;
            }

            Vector3D p1 = mBounceTrajectoryResult.EndPosition;

            Vector3D p2 = mTrajectoryResult.EndCellPosition;

            // Distance and direction ignore height, so they describe only the horizontal
            // separation of the two end points.
            float distance = (new Vector3(p2.X, 0, p2.Z) - new Vector3(p1.X, 0, p1.Z)).magnitude;

            Vector3D direction = (new Vector3(p2.X, 0, p2.Z) - new Vector3(p1.X, 0, p1.Z)).ToVector3D().Normalize();

            float impactAngle = mBounceTrajectoryResult.AngleOfImpact;
            float halfVectorLength = distance / 2;

            float height = halfVectorLength * Mathf.Tan(impactAngle * Mathf.Deg2Rad) * BounceHeightFactor;
            Vector3D dir = new Vector3D(0, height, 0);
            Vector3D center = p1 + halfVectorLength * direction + dir;

            // About 20 segments per unit of distance. With distance 0 the segment count is 0 and
            // the loop draws nothing.
            int segmentCount = Mathf.CeilToInt(20f * distance);
            int segment = 1;
            float step = distance / segmentCount;
            Vector3D lastPoint = p1;

            while (segment <= segmentCount)
            {
                // t works out to segment / segmentCount, so it runs from 1/segmentCount to exactly
                // 1 at p2.
                float t = step * segment / distance;
                Vector3D p = Interpolation.BezierPoint(p1, center, p2, t);
                Debug.DrawLine(lastPoint.ToVector3(), p.ToVector3(), Color.green);
                lastPoint = p;
                segment++;
            }
        }

        /// <summary>
        /// Samples the trajectory along its horizontal direction at 20 steps per unit of flight
        /// duration, and draws green lines between consecutive positions from
        /// TrajectoryUtility.GetPosAt.
        /// </summary>
        private void DrawCurve(TrajectoryResult trajectoryResult)
        {
            if (trajectoryResult == null)
            {
                return;
            }

            Vector3D startPosition = trajectoryResult.StartPosition;

            Vector3D endPosition = trajectoryResult.EndCellPosition;
            float distance =
                (new Vector3(endPosition.X, 0, endPosition.Z) - new Vector3(startPosition.X, 0, startPosition.Z)).magnitude;

            Vector3D direction =
                (new Vector3(endPosition.X, 0, endPosition.Z) - new Vector3(startPosition.X, 0, startPosition.Z)).ToVector3D().
                Normalize();
            float duration = TrajectoryUtility.GetTrajectoryDuration(trajectoryResult);

            // Example: a duration of 1.5 gives 30 segments. The loop runs cnt 0 to 30, so there
            // are 31 samples, the first at horizontal distance 0.
            int segment = Mathf.CeilToInt(20 * duration);
            int cnt = 0;
            float step = distance / segment;
            var lasPoint = startPosition;
            while (cnt <= segment)
            {
                // next is the horizontal distance along direction, reaching the full start-to-end
                // distance at the last sample.
                var next = cnt * step;
                var pos = TrajectoryUtility.GetPosAt(startPosition, direction, trajectoryResult.Speed, trajectoryResult.Angle,
                    next);
                Debug.DrawLine(lasPoint.ToVector3(), pos.ToVector3(), Color.green);
                lasPoint = pos;
                cnt++;
            }
        }

        /// <summary>
        /// Markers are cleared even when nothing is logged. In that case mTrajectoryResult and the
        /// inspector fields keep their previous values.
        /// </summary>
        void UpdateMarker()
        {
            ClearMarker();
            if (TrajectoryLogger.TrajectoryResults == null)
            {
                return;
            }
            CreateMarker();

            mTrajectoryResult = TrajectoryLogger.TrajectoryResults.TrajectoryResult;

            ThrowStyle = GameLogicIDs.GetShortPropertyName(mTrajectoryResult.ThrowStyleID);
            Angle = mTrajectoryResult.Angle;
            Speed = mTrajectoryResult.Speed;
            BlockType = mTrajectoryResult.BlockType;
            AngleOfImpact = mTrajectoryResult.AngleOfImpact;
            TrajectoryLength = mTrajectoryResult.TrajectoryLength;
            EndPosition = mTrajectoryResult.EndCellPosition.ToVector3();

            mBounceTrajectoryResult = TrajectoryLogger.TrajectoryResults.TrajectoryResult.BounceTrajectory;
            // The bounce inspector fields are overwritten only when a bounce exists, so otherwise
            // they still show the previous bounce.
            if (mBounceTrajectoryResult != null)
            {
                BounceThrowStyle = GameLogicIDs.GetShortPropertyName(mBounceTrajectoryResult.ThrowStyleID);
                BounceAngle = mBounceTrajectoryResult.Angle;
                BounceSpeed = mBounceTrajectoryResult.Speed;
                BounceBlockType = mBounceTrajectoryResult.BlockType;
                BounceAngleOfImpact = mBounceTrajectoryResult.AngleOfImpact;
                BounceTrajectoryLength = mBounceTrajectoryResult.TrajectoryLength;
                BounceEndPosition = mBounceTrajectoryResult.EndCellPosition.ToVector3();
            }
        }

        /// <summary>
        /// Creates one marker per sample point that has a defined height: a sphere for valid points
        /// and a cube for invalid ones, scaled to 0.1. Each marker carries its point's debug data
        /// in a TrajectoryMarker.
        /// </summary>
        void CreateMarker()
        {
            foreach (TrajectoryValidationPointDebug pointDebug in TrajectoryLogger.TrajectoryResults.TrajectoryPoints)
            {
                foreach (TrajectorySamplePoint samplePoint in pointDebug.SamplePoints)
                {
                    GameObject marker;
                    // Samples whose Y is NaN are skipped, because no marker position can be formed
                    // from them.
                    if (float.IsNaN(samplePoint.Position.Y))
                    {
                        continue;
                    }
                    if (samplePoint.IsValid)
                    {
                        marker = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    }
                    else
                    {
                        marker = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    }
                    marker.name = samplePoint.Name;
                    marker.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    // The world position is set after parenting, so the marker sits on the sample
                    // point whatever this object's transform is.
                    marker.transform.SetParent(transform);
                    marker.transform.position = samplePoint.Position.ToVector3();
                    mMarker.Add(marker);

                    var markerComponent = marker.AddComponent<TrajectoryMarker>();
                    markerComponent.DebugInfo = samplePoint.DebugInfo;
                    markerComponent.DistanceToLink = samplePoint.DistanceToLink;
                    markerComponent.GridSamplePoint = samplePoint.GridSamplePoint.ToVector3();
                }
            }
        }

        void ClearMarker()
        {
            // Unity's Destroy takes effect at the end of the frame. The list is cleared right
            // away, so the next CreateMarker starts from an empty list.
            for (int i = mMarker.Count - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(mMarker[i]);
            }
            mMarker.Clear();
        }
    }
}
