using System;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Blinks a value label of the BattleDisplay in the inspector: it starts flashing when made and
    /// toggles IsLit every interval until the given number of flashes is done, then stays unlit.
    /// </summary>
    public class InspectorLabelFlasher
    {
        private readonly int mFlashTimes;
        private readonly TimeSpan mInterval;

        private int mTogglesLeft;
        private TimeSpan mSinceToggle;

        public InspectorLabelFlasher(int flashTimes, TimeSpan interval)
        {
            mFlashTimes = flashTimes;
            mInterval = interval;
            // One flash is one lit and one unlit interval.
            mTogglesLeft = mFlashTimes * 2;
            IsLit = mTogglesLeft > 0;
        }

        /// <summary>
        /// True while the label shows its highlight.
        /// </summary>
        public bool IsLit { get; private set; }

        /// <summary>
        /// Advances by the elapsed time; a long step may pass several intervals at once.
        /// </summary>
        public void Update(TimeSpan deltaTime)
        {
            if (mTogglesLeft <= 0 || mInterval <= TimeSpan.Zero)
                return;

            mSinceToggle += deltaTime;
            while (mSinceToggle >= mInterval && mTogglesLeft > 0)
            {
                mSinceToggle -= mInterval;
                mTogglesLeft--;
                IsLit = mTogglesLeft > 0 && !IsLit;
            }
        }
    }
}
