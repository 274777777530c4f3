/*
 * Moves a projectile from a source anchor along the arc described by the context's
 * TrajectoryResult, optionally bounces it, then plays a short settling movement before finishing.
 * Execute picks the projectile, copies the main trajectory or its BounceTrajectory into fields,
 * prepares a Bezier bounce and picks a speed band. Update then steps the flags mStarted, mBouncing
 * and mEndEffectMovement through the phases: flight, then bounce or drop to the end cell, then end
 * movement. mTimeAccum is the single shared clock and is reset to 0 at each phase change.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using Dalvevio.Unity.Timelines;

using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.TechArt;
using RENSAREN.UnityCommons.Utilities;

using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class ThrowArcedEffect : AVisualEffect
    {
        /// <summary>
        /// Anchor that gives the launch point; with UseItemInHand, its first child is the thrown
        /// object.
        /// </summary>
        [UsedImplicitly]
        public string SourceAnchor = "handR";
        [UsedImplicitly]
        public Transform Projectile;
        /// <summary>
        /// Multiplies the speed band chosen in Execute.
        /// </summary>
        public float SpeedModifier = 1;

        /// <summary>
        /// Clock rate for trajectory angles below 20 degrees; SpeedMedium covers 20 up to 60, and
        /// SpeedHigh covers 60 or more.
        /// </summary>
        [UsedImplicitly]
        public float SpeedLow;

        [UsedImplicitly]
        public float SpeedMedium;

        [UsedImplicitly]
        public float SpeedHigh;

        /// <summary>
        /// Evaluated over end-phase time 0 to 1 as a vertical offset; it is scaled by
        /// mIntermediateHeightPoint when the projectile bounced.
        /// </summary>
        [UsedImplicitly]
        public AnimationCurve EndMovementCurve;

        [UsedImplicitly]
        public ArcedProjectileTarget Targeting;

        /// <summary>
        /// Throws the object already held under SourceAnchor instead of Projectile, and gives that
        /// object a DestroyInTime with DestroyDelay once finished.
        /// </summary>
        [UsedImplicitly]
        public bool UseItemInHand;

        /// <summary>
        /// Clock rate for the bounce and end-movement phases; at 2, the end movement lasts half a
        /// second.
        /// </summary>
        [UsedImplicitly]
        public float BounceSpeedModifier = 2;

        [UsedImplicitly]
        public string TargetAnchor = "body";

        /// <summary>
        /// Replaced by the context parameter "DestroyDelay" whenever Execute finds one.
        /// </summary>
        [UsedImplicitly]
        public float DestroyDelay = 0.5f;

        [UsedImplicitly]
        public bool UseEndMovement = true;

        /// <summary>
        /// Horizontal drift per unit of end-phase time along the last movement direction; at 0.3,
        /// the projectile slides 0.3 units by the end of the phase.
        /// </summary>
        [UsedImplicitly]
        public float EndMovementOffsetFactor = 0.3f;

        private float mDuration;
        /// <summary>
        /// Fall time for the drop phase; it is overwritten from the landing height before use.
        /// </summary>
        private float mDropTime = 0.25f;
        private Transform mProjectile;
        /// <summary>
        /// True during flight and bounce; once it is false and the effect is unfinished, Update
        /// runs the drop phase.
        /// </summary>
        private bool mStarted;

        private Vector3 mStartPoint;

        private float mTimeAccum;

        private float mTrajectoryAngle;
        /// <summary>
        /// Starts true so that Update does nothing before Execute runs.
        /// </summary>
        private bool mEffectFinished = true;

        private float mTrajectorySpeed;

        private Vector3 mTrajectoryStartPosition;
        /// <summary>
        /// Gap between the anchor and the computed trajectory start; it is blended out over the
        /// flight.
        /// </summary>
        private Vector3 mTrajectoryOffset;
        private float mSpeed;

        private Vector3 mLerpStartPosition;

        private Vector3D mTrajectoryEndPosition;
        private Vector3D mTrajectoryEndCellPosition;
        private TrajectoryResult mTrajectoryResult;

        private Vector3D mStartBouncePosition;
        private Vector3D mEndBouncePosition;
        private Vector3D mIntermediateBouncePosition;
        private bool mBouncing;
        private float mBounceAngle;
        private float mBounceDuration;
        private Vector3 mPrevPosition;
        private Vector3 mLastMovementDirection;
        private Vector3 mTrajectoryEndEffectPositon;
        private bool mEndEffectMovement;
        /// <summary>
        /// Peak height of the bounce arc above its start, between 0 and 1.
        /// </summary>
        private float mIntermediateHeightPoint;

        protected override void Execute()
        {
            IUnityEntityController source = VisualEffectParameters.Source;
            Transform sourceAnchor = source.Anchors.Get(SourceAnchor);
            mStartPoint = sourceAnchor.position;

            // Lets a context override the inspector value for this run.
            if (VisualEffectParameters.Context.TryGetParameter<float>("DestroyDelay", out var destroyDelay))
            {
                DestroyDelay = destroyDelay;
            }

            if (UseItemInHand)
            {
                // GetComponentsInChildren returns the anchor itself first, so index 1 is its first
                // descendant. With fewer than two entries nothing is held, and the effect
                // finishes.
                var children = sourceAnchor.GetComponentsInChildren<Transform>();

                if (children.Length >= 2)
                {
                    mProjectile = children[1];
                    // Detaching lets the item move in world space independently of the hand.
                    mProjectile.SetParent(null);
                }
                else
                {
                    Debug.LogError($"Could not find an item in {SourceAnchor} for {source.GameObject}");
                    FinishEffect();
                    return;
                }
            }
            else
            {
                mProjectile = Projectile;
                mProjectile.transform.position = mStartPoint;
            }

            switch (Targeting)
            {
                case ArcedProjectileTarget.TargetPosition:

                    break;

                case ArcedProjectileTarget.AnchorBody:
                    VisualEffectParameters.Target.Anchors.Get(TargetAnchor);
                    break;
            }

            mTrajectoryResult = VisualEffectParameters.Context.Get<TrajectoryResult>();

            // With a bounce, the flight follows BounceTrajectory, and the bounce then runs from
            // its end to the outer result's EndCellPosition.
            if (mTrajectoryResult.BounceTrajectory == null)
            {
                mTrajectorySpeed = mTrajectoryResult.Speed;
                mTrajectoryAngle = mTrajectoryResult.Angle;
                mTrajectoryStartPosition = mTrajectoryResult.StartPosition.ToVector3();
                mTrajectoryEndPosition = mTrajectoryResult.EndPosition;
                mTrajectoryEndCellPosition = mTrajectoryResult.EndCellPosition;
                mDuration = TrajectoryUtility.GetTrajectoryDuration(mTrajectoryResult);
            }
            else
            {
                mTrajectorySpeed = mTrajectoryResult.BounceTrajectory.Speed;
                mTrajectoryAngle = mTrajectoryResult.BounceTrajectory.Angle;
                mTrajectoryStartPosition = mTrajectoryResult.BounceTrajectory.StartPosition.ToVector3();
                mTrajectoryEndPosition = mTrajectoryResult.BounceTrajectory.EndPosition;
                mTrajectoryEndCellPosition = mTrajectoryResult.BounceTrajectory.EndCellPosition;
                mDuration = TrajectoryUtility.GetTrajectoryDuration(mTrajectoryResult.BounceTrajectory);
                mStartBouncePosition = mTrajectoryResult.BounceTrajectory.EndPosition;
                mEndBouncePosition = mTrajectoryResult.EndCellPosition;

                // Horizontal distance only; both Y parts are zeroed.
                var distance = (new Vector3(mEndBouncePosition.X, 0f, mEndBouncePosition.Z)
                                - 
                                new Vector3(mStartBouncePosition.X, 0f, mStartBouncePosition.Z)).magnitude;

                var direction = (new Vector3D(mEndBouncePosition.X, 0f, mEndBouncePosition.Z)
                                -
                                new Vector3D(mStartBouncePosition.X, 0f, mStartBouncePosition.Z)).Normalize();

                var angleOfImpact = mTrajectoryResult.BounceTrajectory.AngleOfImpact;

                var halfWayPoint = distance/2f;

                // The height is twice the half distance times the tangent of the impact angle,
                // clamped to 0 to 1. Example: distance 2 at 10 degrees gives 1 × 0.176 × 2 = 0.35;
                // at 30 degrees it gives 1.15, which is clamped to 1.
                mIntermediateHeightPoint = Mathf.Clamp01(halfWayPoint * Mathf.Tan(angleOfImpact * Mathf.Deg2Rad) * 2);

                // Bezier control point above the horizontal midpoint.
                mIntermediateBouncePosition = mStartBouncePosition +
                                              halfWayPoint * direction +
                                              new Vector3D(0f, mIntermediateHeightPoint, 0f);

                // Example: height 0.35 over half distance 1 gives about 19.4 degrees; this angle
                // is used only to size the bounce duration.
                mBounceAngle = (float)(Math.Atan(mIntermediateHeightPoint / halfWayPoint) * Mathf.Rad2Deg);
            }

            // Example: an anchor at (0,1,0) and a trajectory start at (0,1.5,0) give offset
            // (0,0.5,0), which Update fades to zero.
            mTrajectoryOffset = mTrajectoryStartPosition - mStartPoint;

            // Example: an angle of 45 selects SpeedMedium.
            if (mTrajectoryAngle >= 60)
            {
                mSpeed = SpeedHigh;
            }
            else if (mTrajectoryAngle >= 20)
            {
                mSpeed = SpeedMedium;
            }
            else
            {
                mSpeed = SpeedLow;
            }

            mSpeed *= SpeedModifier;

            mEffectFinished = false;

            mStarted = true;
        }

		public override void ResetAndDeactivate()
		{
            // Clears the phase flags and the clock so Update stays idle until the next Execute.
            base.ResetAndDeactivate();

            mStarted = false;
            mEffectFinished = true;
            mEndEffectMovement = false;
            mBouncing = false;
			mTimeAccum = 0;
			mStartPoint = Vector3.zero;

			mDuration = float.MinValue;
		}

		[UsedImplicitly]
        private void Update()
        {
            if (mEffectFinished) 
            {
                return;
            }

            if (mEndEffectMovement)
            {
                EffectEndMovement();
                return;
            }

            // Measured from the previous frame's move before this frame moves, so the end phase
            // can continue along that heading.
            mLastMovementDirection = (mProjectile.transform.position - mPrevPosition).normalized;
            mPrevPosition = mProjectile.transform.position;

            if (!mStarted)
            {
                mTimeAccum += Time.deltaTime;

                DropDown();
                return;
            }

            if (mBouncing)
            {
                BounceSpeedModifier = 2f;
                // Bounce time runs at BounceSpeedModifier times real time.
                mTimeAccum += Time.deltaTime * BounceSpeedModifier;

                Bounce();
                return;
            }

            // mSpeed scales the clock, so an mSpeed of 2 completes the flight in half of mDuration
            // real seconds.
            mTimeAccum += Time.deltaTime * mSpeed;
            float lerp = mTimeAccum / mDuration;

            // Example: at lerp 0.5 half the offset remains; at 1 the projectile sits exactly on
            // the computed trajectory.
            Vector3 trajectoryOffsetProgress = Vector3.Lerp(mTrajectoryOffset, Vector3.zero, lerp);

            var newPosition = TrajectoryUtility.GetPosAtTime(mTrajectoryStartPosition.ToVector3D(),
                                                             mTrajectoryEndPosition, mTrajectorySpeed,
                                                             mTrajectoryAngle,
                                                             mTimeAccum).ToVector3() +
                              trajectoryOffsetProgress;

            mProjectile.transform.position = newPosition;

            if (mTimeAccum >= mDuration)
            {
                mTimeAccum = 0;

                if (mTrajectoryResult.BounceTrajectory != null)
                {
                    // This result only sizes the bounce; the bounce itself moves along the Bezier
                    // curve in Bounce.
                    var b = new TrajectoryResult
                    {
                        StartPosition = mStartBouncePosition,
                        EndPosition = mEndBouncePosition,
                        Angle = mBounceAngle,
                        Speed = mTrajectorySpeed
                    };
                    mBounceDuration = TrajectoryUtility.GetTrajectoryDuration(b);

                    mBouncing = true;
                    return; 
                }

                mStarted = false;
                // Without a bounce, the projectile snaps to the trajectory end and falls from
                // there to the end cell.
                mProjectile.transform.position = mTrajectoryEndPosition.ToVector3();
                mLerpStartPosition = mProjectile.transform.position;

                var height = mLerpStartPosition.y - mTrajectoryEndCellPosition.Y;
                // Fall time is sqrt(2 × height / 49.05); for example, a height of 1 gives about
                // 0.2 seconds.
                var t = Mathf.Sqrt(2 * height / 49.05f);
                mDropTime = t;

                // Drops of 0.2 or less skip the drop phase and land directly at cell height below
                // the current position.
                if (height <= 0.2f)
                {
                    EndEffect(new Vector3(mLerpStartPosition.x, mTrajectoryEndCellPosition.Y, mLerpStartPosition.z));
                }
            }
        }

        private void Bounce()
        {
            // A lerp above 1 ends the bounce at the end cell; until then, the position follows the
            // quadratic Bezier through the control point.
            float lerp = mTimeAccum/mBounceDuration;

            if (lerp > 1)
            {
                mStarted = false;
                EndEffect(mTrajectoryResult.EndCellPosition.ToVector3());
                return;
            }

            var bezierPoint = Interpolation.BezierPoint(mStartBouncePosition, mIntermediateBouncePosition, mEndBouncePosition, lerp);

            mProjectile.transform.position = bezierPoint.ToVector3();
        }

        private void DropDown()
        {
            // Vector3.Lerp clamps lerp to 1, so the final frame lands exactly on the end cell even
            // if the clock overshoots.
            float lerp = mTimeAccum / mDropTime;

            if (mProjectile != null)
            {
                mProjectile.transform.position = Vector3.Lerp(mLerpStartPosition,
                                                              mTrajectoryEndCellPosition.ToVector3(), lerp);
            }

            if (mTimeAccum >= mDropTime)
            {
                EndEffect(mTrajectoryEndCellPosition.ToVector3());
            }
        }

        /// <summary>
        /// Snaps the projectile to endPosition and switches Update to the end movement with a fresh
        /// clock.
        /// </summary>
        private void EndEffect(Vector3 endPosition)
        {
            mTimeAccum = 0;
            mEndEffectMovement = true;

            mTrajectoryEndEffectPositon = endPosition;

            if (mProjectile != null)
            {
                mProjectile.transform.position = endPosition;
            }
        }

        private void EffectEndMovement()
        {
            mTimeAccum += Time.deltaTime * BounceSpeedModifier;

            // With UseEndMovement false, the effect finishes on the first end-phase frame.
            if (((mTimeAccum <= 1)) && (UseEndMovement))
            {
                var offset = EndMovementCurve.Evaluate(mTimeAccum) * (mBouncing ? mIntermediateHeightPoint : 1);
                var factor = EndMovementOffsetFactor;

                mProjectile.transform.position = mTrajectoryEndEffectPositon +
                                                 new Vector3(mLastMovementDirection.x * mTimeAccum * factor,
                                                             offset,
                                                             mLastMovementDirection.z * mTimeAccum * factor);
            }
            else
            {
                mEffectFinished = true;

                if (UseItemInHand)
                {
                    // Only a held item gets a DestroyInTime component; a configured Projectile is
                    // left as is.
                    mProjectile.gameObject.AddComponent<DestroyInTime>().Execute(DestroyDelay);
                }

                FinishEffect();
            }
        }

        [Serializable]
        public enum ArcedProjectileTarget
        {
            TargetPosition,
            AnchorBody
        }
    }
}
