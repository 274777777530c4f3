/*
 * Moves along a uniform cubic B-spline through a list of path points by a requested distance,
 * stepping the curve parameter in fixed 0.01 increments and summing chord lengths until the
 * distance is covered. Segment i is shaped by points i-1 to i+2, with mirrored phantom points at
 * both ends so the curve starts exactly at the first point and ends at the last. Per-point events
 * fire when the parameter passes their key, and a point's callback fires when that point is
 * reached. If constructed to suspend, movement stops at each reached point until Resume is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class BSpline<TData>
    {
        /// <summary>
        /// Parameter step per iteration; 100 steps cross one segment, so distance is met to within
        /// one step's chord.
        /// </summary>
        private const float TRAVERSAL_AMMOUNT = 0.01f;
        private readonly List<PathPosition<TData>> mPoints;
        private readonly bool mSuspendOnPointReached;

        private int mCurrentSplinePoint;
        public float PositionOnSplineInterval => mPositionOnSplineInterval;
        private float mPositionOnSplineInterval;
        private bool mSuspended;
        /// <summary>
        /// Segment index Count-2 is the last segment, ending at the final point.
        /// </summary>
        public bool IsFirst => mCurrentSplinePoint == 0 && !EndOfSplineReached();
        public bool IsLast => mCurrentSplinePoint == mPoints.Count-2 && !EndOfSplineReached();

        /// <summary>
        /// Chains to the default constructor first, which creates the list and resets state, then
        /// sets the read-only flag.
        /// </summary>
        public BSpline(bool suspendOnPointReached) : this()
        {
            mSuspendOnPointReached = suspendOnPointReached;
        }

        public BSpline()
        {
            mPoints = new List<PathPosition<TData>>();
            Reset();
        }

        public void Resume()
        {
            mSuspended = false;
        }

        public void Reset()
        {
            mSuspended = false;
            mPoints.Clear();
            mCurrentSplinePoint = 0;
            mPositionOnSplineInterval = 0;
        }

        public void AddPoint(PathPosition<TData> point)
        {
            mPoints.Add(point);
        }        

        public Vector3 MoveOnSpline(float distance)
        {
            // While suspended, the call only reports the current curve position.
            if (mSuspended)
            {
                distance = 0;
            }
            if (mPoints.Count == 0)
            {
                throw new IndexOutOfRangeException("Spline does not contain any point");
            }
            // A single point can't form a segment: its callback runs on every call and its
            // position is returned.
            if (mPoints.Count == 1)
            {
                if (mPoints[0].Callback != null)
                {
                    mPoints[0].Callback();
                }
                return mPoints.FirstOrDefaultAotCompatible().Position;
            }

            var lastPosition = CalculateBSplinePoint(mCurrentSplinePoint, mPositionOnSplineInterval);

            if (mSuspended)
            {
                return lastPosition;
            }

            float deltaDistance = 0;
            Vector3 newPosition = mPoints[mCurrentSplinePoint].Position;
            while (deltaDistance < distance)
            {
                var wasSuspended = mSuspended;
                UpdateSplineProgress();
                // When a step reaches a point and suspends, the position before that step is
                // returned, not the point itself.
                if (mSuspended && !wasSuspended)
                {
                    return lastPosition;
                }
                // Reaching the last point returns its exact stored position, even if distance
                // remains.
                if (EndOfSplineReached())
                {
                    return mPoints.LastAotCompatible().Position;
                }
                newPosition = CalculateBSplinePoint(mCurrentSplinePoint, mPositionOnSplineInterval);
                deltaDistance += (newPosition - lastPosition).magnitude;
                lastPosition = newPosition;
            }
            return newPosition;
        }

        public TData GetNextData()
        {
            var nextSplinePoint = mCurrentSplinePoint + 1;
            // At or past the last point the current data is returned instead of reading beyond the
            // list.
            if (mCurrentSplinePoint >= mPoints.Count - 1)
            {
                nextSplinePoint = mCurrentSplinePoint;
            }

            return mPoints[nextSplinePoint].Data;
        }

        public TData GetCurrentData()
        {
            return mPoints[mCurrentSplinePoint].Data;
        }

        private void UpdateSplineProgress()
        {
            var last = mPositionOnSplineInterval;
            mPositionOnSplineInterval += TRAVERSAL_AMMOUNT;

            var point = mPoints[mCurrentSplinePoint];
            if (point.Events != null)
            {
                foreach (var splineEvent in point.Events)
                {
                    // Keys in (previous, new] fire once per crossing; a key at or below 0 never
                    // fires, since the parameter starts at 0 and the step is positive.
                    if (splineEvent.Key > last && splineEvent.Key <= mPositionOnSplineInterval)
                    {
                        splineEvent.Value();
                    }
                }
            }

            // The overflow is kept: 1.003 becomes 0.003 on the next segment. The new point's
            // callback fires, including the last point's when the end is reached.
            if (mPositionOnSplineInterval >= 1)
            {
                mPositionOnSplineInterval -= 1;
                mCurrentSplinePoint++;
                if (mSuspendOnPointReached)
                {
                    mSuspended = true;
                }
                if (mPoints[mCurrentSplinePoint].Callback != null)
                {
                    mPoints[mCurrentSplinePoint].Callback();
                }
            }
        }

        public bool EndOfSplineReached()
        {
            if (mPoints.Count <= 1)
            {
                return true;
            }

            return mCurrentSplinePoint >= mPoints.Count - 1;
        }

        /// <summary>
        /// Needs at least two points and splinePointIndex no greater than Count-2.
        /// </summary>
        private Vector3 CalculateBSplinePoint(int splinePointIndex, double t)
        {
            var controlPoints = new Vector3[4];

            // Phantom point P0 + (P0 − P1) mirrors the second point; at t=0 on segment 0 the curve
            // gives ((2P0−P1) + 4P0 + P1)/6 = P0.
            var firstControlPointIndex = mPoints[0].Position*2 - mPoints[1].Position;
            controlPoints[0] = splinePointIndex == 0 ? firstControlPointIndex : mPoints[splinePointIndex - 1].Position;
            controlPoints[1] = mPoints[splinePointIndex].Position;
            controlPoints[2] = mPoints[splinePointIndex + 1].Position;
            var lastControlPointIndex = mPoints[mPoints.Count-1].Position *2 - mPoints[mPoints.Count-2].Position;
            controlPoints[3] = splinePointIndex >= mPoints.Count-2 ? lastControlPointIndex : mPoints[splinePointIndex + 2].Position;

            var x = SolveCubicBaseFunction(controlPoints[0].x, controlPoints[1].x, controlPoints[2].x, controlPoints[3].x, (float) t);
            var y = SolveCubicBaseFunction(controlPoints[0].y, controlPoints[1].y, controlPoints[2].y, controlPoints[3].y, (float) t);
            var z = SolveCubicBaseFunction(controlPoints[0].z, controlPoints[1].z, controlPoints[2].z, controlPoints[3].z, (float) t);

            return new Vector3(x, y, z);
        }

        private static float SolveCubicBaseFunction(float p0, float p1, float p2, float p3, float t)
        {
            // B-Spline formula:
            // 1/6 * ( -p0 + 3*p1 - 3*p2 + p3 } * t^3 +
            //         ( 3 * p0 - 6 * p1 + 3 * p2 ) * t^2 +
            //         ( -3 * p0 + 3 * p2) * t +
            //         (p0 + 4 * p1 + p2) 

            float a = (-p0 + (3.0f*p1) - (3.0f*p2) + p3)/6f;
            // At t=1 the sum a+b+c+d equals (p1 + 4p2 + p3)/6, the next segment's value at t=0, so
            // segments join without a gap.
            float b = ((3.0f*p0) - (6.0f*p1) + (3.0f*p2))/6f;
            float c = ((-3.0f*p0) + (3.0f*p2))/6f;
            float d = (p0 + (4.0f*p1) + p2)/6f;

            return a*(float) Math.Pow(t, 3) + b*(float) Math.Pow(t, 2) + c*t + d;
        }
    }
}
