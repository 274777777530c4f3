/*
 * Implements turn logging by forwarding every call to one private log context. Key-value entries
 * and indentation changes build up in that context, and GetLog returns the accumulated text. Each
 * logger owns its own context, so separate loggers never share output.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AITurnLogger : IAITurnLogger
    {
        private readonly AIAgentLogContextWrapper mLogContext = new AIAgentLogContextWrapper();

        public void Log(string key, string value)
        {
            mLogContext.Log(key, value);
        }

        /// <summary>
        /// LogUntab lowers the indentation and LogTab raises it, so calls are expected to come in
        /// balanced pairs around nested entries.
        /// </summary>
        public void LogUntab()
        {
            mLogContext.DecreaseIndentation();
        }

        public void LogTab()
        {
            mLogContext.IncreaseIndentation();
        }

        public string GetLog()
        {
            return mLogContext.GetLog();
        }
    }
}
