using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
    /// <summary>
    /// Processes are actions that take a certain amout of time.
    /// </summary>
    public class Process
    {
        #region propertoes

        /// <summary>
        /// Shared by every process; AutoTest sets it before any process runs.
        /// </summary>
        public static IMultiplayerManager MultiplayerManager;

        /// <summary>
        /// Starts as Uninitialized, the enum default, so the first Update activates the process.
        /// </summary>
        private ProcessState State { get; set; }
        #endregion

        #region public

        /// <summary>
        /// OnActivated runs once only, because OnUpdate always replaces Uninitialized with another state.
        /// </summary>
        public ProcessState Update(IDeltaTime delta)
        {
            if (State == ProcessState.Uninitialized)
            {
                Logger.Default.Info($"Activate: {this}");
                OnActivated();
            }
            // OnUpdate runs in the same call as activation, so a process can end on its first
            // update.
            State = OnUpdate(delta);
            if (State == ProcessState.Terminated)
            {
                Logger.Default.Info($"Terminate: {this}");
                // A terminated process is never reset to New, so updating it again calls OnUpdate
                // again without activating it.
                OnTerminated();
            }
            return State;
        }
        #endregion
        #region methods

        protected virtual void OnActivated()
        {

        }

        protected virtual ProcessState OnUpdate(IDeltaTime delta)
        {
            return ProcessState.Terminated;
        }

        protected virtual void OnTerminated()
        {

        }

        #endregion
    }
}
