/*
 * Plays one of a numbered set of animations through a Mecanim manager after a random wait, then
 * repeats. The constructor queues the first choice: a wait between the minimum and maximum time
 * and a setter for "RandomAnimation". Update adds time only while the manager is in its default
 * state, neither it nor its utilities are in transition, and a choice is active; any interruption
 * resets the count to zero. Execute passes the setter to a new transition with QueueNext as its
 * callback and stays inactive until that callback queues the next choice.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.UnityCommons.Interfaces.Animation;
using System;

namespace RENSAREN.Client.Visualization.Agents
{
    public class RandomAnimationTrigger : IRandomAnimationTrigger
    {
        private readonly IMecanimManager mMecanimManager;
        private readonly float mMinimumTime;
        private readonly float mMaximumTime;
        private readonly int mAnimationCount;

        private bool mActive;
        private float mTimeToWait;
        private IAnimationParameterSetter mAnimationSetter;
        private float mCurrentTime;

        private static readonly Random sRandomGenerator = new Random((int) DateTime.Now.Ticks);

        public RandomAnimationTrigger(IMecanimManager mecanimManager, float minimumTime, float maximumTime, int animationCount)
        {
            mMinimumTime = minimumTime;
            mMaximumTime = maximumTime;
            mAnimationCount = animationCount;
            mMecanimManager = mecanimManager;
            QueueNext();
        }

        public void Update(float deltaTime)
        {
            if (!mMecanimManager.Utilities.IsDefaultState || mMecanimManager.IsInTransition || mMecanimManager.Utilities.IsInTransition || !mActive)
            {
                mCurrentTime = 0.0f;
            }
            else
            {
                mCurrentTime += deltaTime;
                if (mCurrentTime > mTimeToWait) Execute();
            }
        }

        private void Execute()
        {
            mMecanimManager.SetNewTransition(mMecanimManager.TransitionFactory.CreateAnimationTransition(mAnimationSetter, QueueNext, true));
            mActive = false;
        }

        private void QueueNext()
        {
            mCurrentTime = 0.0f;
            // Example: minimum 2, maximum 5 and NextDouble 0.5 give 2 + 0.5 * 3 = 3.5, in the same
            // units as deltaTime.
            mTimeToWait = (float) (mMinimumTime + sRandomGenerator.NextDouble()*(mMaximumTime - mMinimumTime));
            // Next(n) returns 0 to n - 1, so adding 1 gives values 1 to n; with animationCount 3
            // the value is 1, 2 or 3.
            mAnimationSetter = mMecanimManager["RandomAnimation"].GetMomentarySetter(sRandomGenerator.Next(mAnimationCount) + 1);
            mActive = true;
        }
    }
}
