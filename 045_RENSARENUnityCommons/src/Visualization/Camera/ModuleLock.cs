/*
 * Delays unlocking: Lock closes the lock, Unlock starts a timer at zero, and Update adds frame
 * deltas until the timeout is reached, then reopens it. Unlock only takes effect through later
 * Update calls.
 */
namespace RENSAREN.UnityCommons.Visualization.Camera
{
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

    /// <summary>
    /// Dirty helper for camera module coordination
    /// </summary>
    public class ModuleLock : IModuleLock
    {
        private float mTimeOut;
        private float? mCurrentTime;

        #region IModuleLock

        /// <see cref="IModuleLock.Unlock"/>
        public void Unlock()
        {
            // Ignored while a countdown already runs or the lock is open, so repeated calls don't
            // restart the timer.
            if (!this.mCurrentTime.HasValue && !this.mUnlocked)
            {
                this.mCurrentTime = 0;
            }
        }

        /// <see cref="IModuleLock.Lock"/>
        public void Lock(float timeOut)
        {
            this.mTimeOut = timeOut;
            // Clearing the timer cancels any pending unlock countdown.
            this.mCurrentTime = null;
            this.mUnlocked = false;
        }

        /// <see cref="IModuleLock.Unlocked"/>
        public bool Unlocked
        {
            get { return this.mUnlocked; }
        }

        /// <see cref="IModuleLock.Update"/>
        public void Update(float delta)
        {
            if (!this.mCurrentTime.HasValue)
            {
                return;
            }

            this.mCurrentTime += delta;
            // Example: Lock(1), Unlock, Update(0.6) gives 0.6 and stays locked; Update(0.5) gives
            // 1.1 and unlocks.
            if (this.mCurrentTime < this.mTimeOut)
            {
                return;
            }

            this.mUnlocked = true;
            this.mCurrentTime = null;
        }

        #endregion IModuleLock

        /// <summary>
        /// Starts open, so Unlocked is true until the first Lock.
        /// </summary>
        private bool mUnlocked = true;
    }
}
