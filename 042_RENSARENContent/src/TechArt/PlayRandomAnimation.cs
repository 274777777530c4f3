/*
 * Plays a randomly chosen clip from this object's Animation at random intervals. Start caches the
 * clip names in iteration order and sets the first wait. Once the wait passes, Update plays a clip
 * and then waits a new random interval plus AnimationDuration, so the gap also covers the clip's
 * playing time.
 */
using UnityEngine;


namespace RENSAREN.Content.TechArt
{
    public class PlayRandomAnimation : MonoBehaviour
    {
        public float AnimationDuration = 0;

        public float IntervalMin = 0;
        public float IntervalMax = 0;

        private Animation mAnimation;

        private float mTimeAccum = 0;
        private int mAnimationCount = 0;
        private float mPlayNextClipTimer = 0;

        private string[] mAnimationNames;

        void Start ()
        {
            mAnimation = GetComponent<Animation>();
            mAnimationCount = mAnimation.GetClipCount();

            mPlayNextClipTimer = Random.Range(IntervalMin, IntervalMax);

            GetAnimationNames(mAnimation);
        }

        void GetAnimationNames(Animation anims)
        {
            mAnimationNames = new string[mAnimationCount];
            int index = 0;
            foreach (AnimationState state in anims)
            {
                mAnimationNames[index] = state.name;
                ++index;
            }
        }

        void Update ()
        {
            mTimeAccum += Time.deltaTime;

            if (mTimeAccum < mPlayNextClipTimer)
                return;

            // Integer Random.Range excludes the top, so every index from 0 to the clip count minus
            // 1 can be chosen.
            int select = Random.Range(0, mAnimationCount);
            mAnimation.Play(mAnimationNames[select]);
            mTimeAccum = 0;

            mPlayNextClipTimer = Random.Range(IntervalMin, IntervalMax) + AnimationDuration;
        }
    }
}
