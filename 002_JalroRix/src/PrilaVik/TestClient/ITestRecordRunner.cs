/*
 * Declares a bool-returning ExecuteEvent taking a MessageReader and timeSinceErrorInMs, plus
 * DoFrames.
 */
using TormeTo.Protocol;

namespace PrilaVik.TestClient {
    public interface ITestRecordRunner
    {
        bool ExecuteEvent(MessageReader reader, int timeSinceErrorInMs);

        void DoFrames();
    }
}
