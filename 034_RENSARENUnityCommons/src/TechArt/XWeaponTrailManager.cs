/*
 * Runs a timed script of XWeaponTrail actions. Update adds up the time since enable, and each
 * TrailEffect fires its action once when that time reaches its ActionTime. When every effect is
 * done, the manager destroys itself, deactivates itself or resets. Enabling clears the timer and
 * all Done flags, which is also how Reset replays the sequence.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.ExternalAssets.XWeaponTrail;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    /// <summary>
    /// Manages several XWeaponTrail objects according to the auto destruct VFX framework.
    /// </summary>
    [RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class XWeaponTrailManager : MonoBehaviour
    {
        [System.Serializable]
        public enum TrailEffectActions
        {
            Init,
            Activate,
            Deactivate,
            Destroy,
            StopSmoothly,
        }

        [System.Serializable]
        public enum ManagerFinishedActions
        {
            Destroy,
            Deactivate,
            Reset,
        }

        [System.Serializable]
        public class TrailEffect
        {
            public GameObject Trail;
            [AnimationFrames (Name="Action (Frames)")]
            public float ActionTime;
            public TrailEffectActions TrailEffectAction;
            [HideInInspector]
            public bool Done = false;
        }

        public ManagerFinishedActions FinishedAction;
        public TrailEffect[] TrailEffects;

        private float mTimeAccum;

        private void OnEnable()
        {
            SetInitialState();
        }

        private void SetInitialState()
        {
            mTimeAccum = 0f;
            for (var i = 0; i < TrailEffects.Length; i++)
            {
                TrailEffects[i].Done = false;
            }
        }

        private void Update()
        {
            mTimeAccum += Time.deltaTime;
            bool isFinished = true;
            for (var i = 0; i < TrailEffects.Length; i++)
            {
                TrailEffect trailEffect = TrailEffects[i];

                // Effects whose times fall within the same frame all fire in that frame, in array
                // order; for example, ActionTimes 0.2 and 0.3 both fire on a first frame with a
                // deltaTime of 0.35.
                if (!trailEffect.Done && (mTimeAccum >= trailEffect.ActionTime))
                {
                    // The Trail object must carry an XWeaponTrail component, which is looked up
                    // each time an action fires.
                    XWeaponTrail trail = trailEffect.Trail.GetComponent<XWeaponTrail>();
                    switch (trailEffect.TrailEffectAction)
                    {
                        case TrailEffectActions.Init:
                            trail.Init();
                            break;
                        case TrailEffectActions.Activate:
                            trail.Activate();
                            break;
                        case TrailEffectActions.Deactivate:
                            trail.Deactivate();
                            break;
                        case TrailEffectActions.Destroy:
                            trail.Destroy();
                            break;
                        case TrailEffectActions.StopSmoothly:
                            trail.StopSmoothly(0.1f);
                            break;
                    }
                    trailEffect.Done = true;
                }
                // With an empty TrailEffects array, isFinished stays true, so the finished action
                // runs on the first Update.
                isFinished = isFinished && trailEffect.Done;
            }
            if (isFinished)
            {
                switch (FinishedAction)
                {
                    case ManagerFinishedActions.Destroy:
                        Destroy(gameObject);
                        break;
                    case ManagerFinishedActions.Deactivate:
                        // Deactivating stops the updates; a later enable calls OnEnable, which
                        // restarts the sequence from zero.
                        gameObject.SetActive(false);
                        break;
                    case ManagerFinishedActions.Reset:
                        SetInitialState();
                        break;
                }
            }
        }
    }
}
