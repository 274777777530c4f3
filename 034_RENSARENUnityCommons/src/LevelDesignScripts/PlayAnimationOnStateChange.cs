/*
 * Plays the Target Animation when this component is enabled or disabled, whichever StateChange
 * selects. It can first set Clip's start position.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class PlayAnimationOnStateChange : MonoBehaviour
    {
        public enum StateChanges
        {
            OnEnable,
            OnDisable
        }

        public StateChanges StateChange;
        public UnityEngine.Animation Target;
        public AnimationClip Clip;

        [Range(0f, 1f)]
        public float StartTime;

        private void OnEnable()
        {
            if (StateChange == StateChanges.OnEnable && Target != null)
            {
                // normalizedTime is a fraction of the clip length, so 0.5 on a 2-second clip
                // starts at 1 second. Play() with no argument plays the default clip, so this only
                // matters when Clip is that default clip.
                if (Clip != null)
                    Target[Clip.name].normalizedTime = StartTime;
                Target.Play();
            }
        }

        private void OnDisable()
        {
            if (StateChange == StateChanges.OnDisable && Target != null)
            {
                if (Clip != null)
                    Target[Clip.name].normalizedTime = StartTime;
                Target.Play();
            }
        }
    }
}
