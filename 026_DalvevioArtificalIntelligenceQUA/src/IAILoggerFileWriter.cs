/*
 * Writes AI log text to a file, with explicit open and close calls.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAILoggerFileWriter
    {
        void Write(string line);
        void WriteLine(string line);
        void AddLine();

        void Close();
        void OpenForWriting();
    }
}
