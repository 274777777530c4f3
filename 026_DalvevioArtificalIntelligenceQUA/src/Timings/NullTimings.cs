/*
 * Timing sink that does nothing: every call is ignored, GetTiming returns 0 and HasTiming returns
 * false, so callers can time phases without checking whether timing is enabled.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Timings
{
    public class NullTimings : IAITurnProcessingTimings
    {
        public void StartTiming(string timingName)
        {
        }

        public void PauseTiming(string timingName)
        {
        }

        public void ResumeTiming(string timingName)
        {
        }

        public void StopTiming(string timingName)
        {
        }

        public float GetTiming(string timingName)
        {
            return 0;
        }

        public bool HasTiming(string timingName)
        {
            return false;
        }
    }
}
