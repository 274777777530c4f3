/*
 * Blocks a queue until the manager raises AllPlayerReady after WaitForAllPlayer is called, then
 * ends the step.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
    public class WaitForOtherPlayer : Process
    {
        #region fields

        private bool mAllPlayerReady;

        #endregion

        #region override methods

        protected override void OnActivated()
        {
            mAllPlayerReady = false;

            // Subscribes before calling WaitForAllPlayer so an event raised during that call still
            // sets the flag.
            MultiplayerManager.AllPlayerReady += OnAllPlayerReady;
            MultiplayerManager.WaitForAllPlayer();
        }

        protected override void OnTerminated()
        {
            // Process.Update calls this once OnUpdate returns Terminated. Removing the handler
            // here means a finished step no longer reacts to later events.
            MultiplayerManager.AllPlayerReady -= OnAllPlayerReady;
        }

        protected override ProcessState OnUpdate(IDeltaTime delta)
        {
            if (!mAllPlayerReady)
            {
                return ProcessState.Runnning;
            }
            return ProcessState.Terminated;
        }
        #endregion

        #region callback

        private void OnAllPlayerReady()
        {
            mAllPlayerReady = true;
        }
        #endregion
    }
}
