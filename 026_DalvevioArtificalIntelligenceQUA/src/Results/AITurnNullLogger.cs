/*
 * Provides a logger that discards every call, with GetLog always returning an empty string. It can
 * stand wherever an IAITurnLogger is required without recording anything.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AITurnNullLogger : IAITurnLogger
    {
        public void Log(string key, string value)
        {
        }

        public void LogUntab()
        {
        }

        public void LogTab()
        {
        }

        public string GetLog()
        {
            return "";
        }
    }
}
