/*
 * Collects key-value log entries with tab indentation control and returns the accumulated text.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAITurnLogger
    {
        void Log(string key, string value);

        void LogUntab();

        void LogTab();
        string GetLog();
    }
}
