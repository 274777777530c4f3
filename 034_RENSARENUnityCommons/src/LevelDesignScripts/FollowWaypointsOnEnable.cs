/*
 * Moves Target along a chain of waypoints at MovementSpeed units per second, one straight segment
 * at a time, facing the segment's end. The path comes from the inspector array, or from Route's
 * descendants sorted by name when Route is set. Enabling applies StartAction. Reaching the last
 * point deactivates the object and applies EndAction.
 */
using System;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class FollowWaypointsOnEnable : MonoBehaviour
    {
        [Serializable]
        public class TargetState
        {
            public bool State;
            public GameObject Target;
        }

        public TargetState[] EndAction;
        int mCurrentIndex;
        float mDistance;

        Vector3 mEndPos;
        public float MovementSpeed;
        Vector3 mStartPos;
        float mTransition;
        public Transform Route;
        public TargetState[] StartAction;
        public Transform Target;
        public Transform[] Waypoints;

        void OnEnable()
        {
            if (Route != null)
                Waypoints = Route.GetComponentsInChildren<Transform>().Where(t => t != Route).OrderBy(t => t.name).ToArray();

            // A path needs at least two points to form a segment; otherwise the object deactivates
            // itself.
            if (Target == null || Waypoints.Length <= 1)
            {
                Debug.LogError(string.Format("Target == null: {0}, Waypoints.Length <= 1: {1}", Target == null, Waypoints.Length <= 1), gameObject);
                gameObject.SetActive(false);
                return;
            }

            mCurrentIndex = 0;
            mStartPos = Waypoints[mCurrentIndex].position;
            mEndPos = Waypoints[mCurrentIndex + 1].position;

            mDistance = Vector3.Distance(mStartPos, mEndPos);

            Target.position = mStartPos;
            Target.LookAt(mEndPos);

            mTransition = 0;

            foreach (var targetState in StartAction)
            {
                if (targetState.Target != null)
                    targetState.Target.SetActive(targetState.State);
            }
        }

        void Update()
        {
            // mTransition is the fraction of the segment covered. For example, speed 2 on a
            // 10-unit segment adds 0.2 per second, so the segment takes 5 seconds.
            mTransition += MovementSpeed / mDistance * Time.deltaTime;

            Target.position = Vector3.Lerp(mStartPos, mEndPos, mTransition);

            if (Vector3.Distance(Target.position, mEndPos) <= 0.01f)
            {
                // Index Length - 2 is where the last segment starts. With 4 waypoints, segments
                // start at 0, 1 and 2, and finishing follows arrival from index 2.
                if (mCurrentIndex == Waypoints.Length - 2)
                {
                    Finish();
                    return;
                }
                else
                {
                    mCurrentIndex++;

                    mStartPos = Waypoints[mCurrentIndex].position;
                    mEndPos = Waypoints[mCurrentIndex + 1].position;

                    mDistance = Vector3.Distance(mStartPos, mEndPos);

                    Target.LookAt(mEndPos);
                    mTransition = 0;
                }
            }
        }

        void Finish()
        {
            gameObject.SetActive(false);

            foreach (var targetState in EndAction)
            {
                if (targetState.Target != null)
                    targetState.Target.SetActive(targetState.State);
            }
        }
    }
}
