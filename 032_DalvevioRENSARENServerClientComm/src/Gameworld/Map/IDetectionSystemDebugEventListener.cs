/*
 * Debug listener for detection updates: StartDetection is told the update type, and FinishedUpdate
 * receives the resulting perception changes as an array.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Debugging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IDetectionSystemDebugEventListener
    {
        void StartDetection(DetectionSystemDebugEvents.StartUpdateType updateType);

        void FinishedUpdate(PerceptionChanges[] changes);
    }
}
