/*
 * Pauses and resumes Unity's global time scale. StopTime remembers the current scale and sets it
 * to zero, and RestartTime restores the remembered value.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Visualization
{
    [IgnoreForCoverage]
    public class TimeManager : ITimeManager
    {
        private float mCurrentTimeScale;

        public void StopTime()
        {
            mCurrentTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }

        public void RestartTime()
        {
            Time.timeScale = mCurrentTimeScale;
        }
    }
}
