/*
 * Spawns a copy of a projectile prefab and flies it from one agent's anchor to another's, then
 * reports completion. Execute resolves start and end points through GetPosition, instantiates the
 * projectile and derives the flight time from distance and Speed. Update moves it along the
 * straight line each frame with progress shaped by SpeedCurve, and Die destroys it and notifies
 * the timeline. A call to ResetAndDeactivate from outside removes the projectile mid-flight
 * without notifying.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;
using RENSAREN.Content.TechArt;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Content.Effects
{
    public class ProjectileEffect : MonoBehaviour, IVisualEffect
    {
        public GameObject ProjectileBlueprint;
        public AgentFilter StartAgent;
        public string SourceAnchor;
        public AgentFilter TargetAgent;
        /// <summary>
        /// When set, the anchor lookup still happens but the returned point is the parameters'
        /// target world position.
        /// </summary>
        public bool UseTargetWorldPosition;
        public string TargetAnchor = "anchor_body";
        /// <summary>
        /// Maps normalized flight time, 0 at launch and 1 at arrival, to interpolation progress
        /// between start and end.
        /// </summary>
        public AnimationCurve SpeedCurve;
        /// <summary>
        /// Units per second along the straight path; it divides the distance, so it must be
        /// non-zero.
        /// </summary>
        public float Speed = 5f;
        public Vector3 StartPositionOffset;
        public Vector3 EndPositionOffset;
        public bool MaintainStartHeight;
            
        private Vector3 mStartPosition;
        private Vector3 mEndPosition;
        private float mTimer;
        private float mDist;
        /// <summary>
        /// Flight duration in seconds: distance divided by Speed.
        /// </summary>
        private float mLegth;
        private bool mIsActive;
        private ITimeline mOwningTimeline;
        private GameObject mProjectile;

        private void Update()
        {
            if (!mIsActive)
                return;

            mTimer += Time.deltaTime;
            // Example: a 10 unit flight at Speed 5 lasts 2 seconds, and after 1 second SpeedCurve
            // is evaluated at 0.5.
            float progress = SpeedCurve.Evaluate(mTimer/mLegth);
            mProjectile.transform.position = Vector3.Lerp(mStartPosition, mEndPosition, progress);
            // Aiming at a point slightly further along the path turns the projectile to face its
            // direction of travel.
            mProjectile.transform.LookAt(Vector3.Lerp(mStartPosition, mEndPosition, progress + 0.05f));
           
            // The flight ends once its timer is within 0.01 seconds of the length; a zero-length
            // flight ends on the first Update.
            if (mTimer >= mLegth - 0.01)
            {
                Die();
            }
        }

        /// <summary>
        /// Resets first so the projectile is destroyed before the timeline learns the effect has
        /// ended.
        /// </summary>
        private void Die()
        {
            ResetAndDeactivate();
            mOwningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
            mTimer = 0f;
            mIsActive = false;
            if (mProjectile != null)
                Destroy(mProjectile);
        }

        /// <summary>
        /// Resolves the agent selected by filter and returns the world position of its named
        /// anchor.
        /// </summary>
        private Vector3 GetPosition(AgentFilter filter, VisualActivityParameters parameters, string anchorName)
        {
            ITimelineEntity target = null;
            switch (filter)
            {
                case AgentFilter.Source:
                    target = parameters.Source;
                    break;
                case AgentFilter.MainTarget:
                    target = parameters.MainTarget;
                    break;
                case AgentFilter.SourceCore:
                    target = parameters.SourceCore;
                    break;
            }

            // A missing agent ends the effect at once; Execute sees the effect is no longer
            // active and stops before spawning the projectile.
            if (target == null)
            {
                Logger.Warning("ProjecitleEffect: Could not find agent as '{0}'. Ending Effect prematurely.", filter);
                Die();
                return Vector3.zero;
            }

            // The agent must carry CharacterAnchorPoints, and anchorName must name an anchor on
            // it.
            var anchors = target.GameObject.GetComponent<CharacterAnchorPoints>();
            var transform = anchors.FindAnchor(anchorName);
            return UseTargetWorldPosition ? parameters.TargetWorldPosition.ToVector3() : transform.position;
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            var parameters = EffectHelper.ToParameters(programmingEnvironment);
            // Set before the lookups so that a failed lookup, which clears it through Die, is
            // caught by the checks below.
            mIsActive = true;

            mStartPosition = GetPosition(StartAgent, parameters, SourceAnchor) + StartPositionOffset;
            if (!mIsActive)
                return;
            mEndPosition = GetPosition(TargetAgent, parameters, TargetAnchor) + EndPositionOffset;
            if (!mIsActive)
                return;
            // The projectile is created at the start point with no rotation and then turned toward
            // the end point.
            mProjectile = Instantiate(ProjectileBlueprint, mStartPosition, Quaternion.identity);

            mProjectile.SetActive(true);
            mProjectile.transform.LookAt(mEndPosition);

            // Applied after LookAt, so only the flight path is flattened, not the projectile's
            // initial facing.
            if (MaintainStartHeight)
                mEndPosition = new Vector3(mEndPosition.x, mStartPosition.y, mEndPosition.z);

            // Distance and duration use the possibly flattened end point.
            mDist = Vector3.Distance(mStartPosition, mEndPosition);
            mLegth = mDist / Speed;
            mIsActive = true;
            // Restarts the flight clock for this launch.
            mTimer = 0f;
        }

        public enum AgentFilter
        {
            Source,
            MainTarget,
            SourceCore
        }
    }
}
