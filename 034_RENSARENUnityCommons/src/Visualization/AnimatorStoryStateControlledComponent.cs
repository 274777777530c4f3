/*
 * Drives an Animator integer parameter from the chapter of one storyline and ignores updates for
 * other storylines. Updates that arrive before Awake are held and applied in Start. Later updates
 * go straight to the animator, and OnEnable reapplies the last chapter that was set.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class AnimatorStoryStateControlledComponent : AStoryStateControlledComponent
    {
        public string ChapterParameterName = "Chapter";
        public string Storyline = string.Empty;

        private Animator mAnimator;
        private int mChapterToSetOnStart;
        private int mCurrentChapter;
        private bool mInitialized;

        /// <summary>
        /// Before Awake has run, a matching update is only remembered. After Awake, an update needs
        /// both a matching storyline and an Animator on this object.
        /// </summary>
        public override void ApplyStorystateUpdate(string story, int currentChapter)
        {
            if (mInitialized)
            {
                if (Storyline != story || (null == mAnimator))
                {
                    return;
                }

                SetChapter(currentChapter);
            }
            else if (Storyline == story)
            {
                mChapterToSetOnStart = currentChapter;
            }
        }

        private void SetChapter(int currentChapter)
        {
            mCurrentChapter = currentChapter;
            mAnimator.SetInteger(ChapterParameterName, currentChapter);
        }

        [UsedImplicitly]
        private void Awake()
        {
            mAnimator = GetComponent<Animator>();
            if (null == mAnimator)
            {
                Logger.Default.Error("Couldn't find animator for {0}: No story stats will be set",name);
            }
            mInitialized = true;
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            if (null != mAnimator)
            {
                // Reapplies the last chapter each time the component is enabled. The first enable
                // comes before Start, so at that point the chapter is still 0.
                SetChapter(mCurrentChapter);
            }
        }

        [UsedImplicitly]
        private void Start()
        {
            // A held chapter of 0 counts as nothing held, so a chapter 0 stored before Awake is
            // never applied here.
            if (0 != mChapterToSetOnStart && null != mAnimator)
            {
                SetChapter(mChapterToSetOnStart);
            }
        }
    }
}
