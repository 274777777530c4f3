/*
 * Drives a long-running multiplayer integration test. StartHost or StartClient builds one
 * ProcessQueue of steps and registers this object with the update dispatcher, which then calls
 * Update each tick until the queue reports Terminated. Both start methods first store the manager
 * in the static Process.MultiplayerManager, which every step reads. The host queue runs the host
 * test and then the client test, while the client queue runs them in the opposite order. Two
 * instances started with opposite methods therefore play matching roles in each half of an
 * iteration.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;

namespace Dalvevio.Multiplayer.AutoTest
{
    /// <summary>
    /// Automatic integration tests for multiplayer system.
    /// </summary>
    public class AutoTest : IUpdatableSystem
    {
        #region properties

        /// <summary>
        /// Set once the root queue terminates. After that, Update stops forwarding ticks, so the
        /// queue is never updated again.
        /// </summary>
        public bool IsDone { get; set; }
        #endregion

        #region fields

        /// <summary>
        /// Number of host/client round pairs queued. The progress log prints each finished
        /// iteration against this count, e.g. "0/100 done" after the first.
        /// </summary>
        private static int ITERATIONS = 100;

        private readonly IPlatform mPlatform;

        private readonly IMultiplayerManager mMultiplayerManager;

        /// <summary>
        /// Root of the step tree, assigned only by StartHost or StartClient. Update dereferences
        /// it, so one of them must run before the first dispatched tick.
        /// </summary>
        private Process mRoot;
        #endregion

        #region constructor

        public AutoTest(IPlatform platform, IMultiplayerManager manager)
        {
            mPlatform = platform;
            mMultiplayerManager = manager;
        }
        #endregion

        #region public

        public void Update(IDeltaTime delta)
        {
            if (!IsDone)
            {
                if (mRoot.Update(delta) == ProcessState.Terminated)
                {
                    IsDone = true;
                }
            }
        }

        public void StartHost(UpdateDispatcher updateDispatcher)
        {
            Process.MultiplayerManager = mMultiplayerManager;

            var queue = new ProcessQueue();
            queue.Add(new Initialize());
            // The host waits one second after initializing, which the client queue does not.
            queue.Add(new Wait(1.0f));

            // run mmultiple times
            for (int j = 0; j < ITERATIONS; j++)
            {
                queue.Add(GameTest.CreateTestAsHost());
                queue.Add(new Wait(1.0f));

                queue.Add(GameTest.CreateTestAsClient());
                queue.Add(new Wait(1.0f));

                // Copies the loop counter so each logging lambda captures its own value. Capturing
                // j directly would make every line print the final value 100.
                int iteration = j;
                queue.Add(() =>
                {
                    Logger.Debug.Info("");
                    Logger.Debug.Info("");
                    Logger.Debug.Info($"{iteration}/{ITERATIONS} done");
                    Logger.Debug.Info("");
                    Logger.Debug.Info("");
                });
            }

            // Assigns the root before registering so that the first dispatched Update already has
            // a queue to run.
            mRoot = queue;
            updateDispatcher.Register(this);
        }

        /// <summary>
        /// Builds the mirrored queue: client test first, then host test, with no wait after
        /// initializing.
        /// </summary>
        public void StartClient(UpdateDispatcher updateDispatcher)
        {
            Process.MultiplayerManager = mMultiplayerManager;

            var queue = new ProcessQueue();
            queue.Add(new Initialize());

            // run mmultiple times
            for (int j = 0; j < ITERATIONS; j++)
            {
                queue.Add(GameTest.CreateTestAsClient());
                queue.Add(new Wait(1.0f));

                queue.Add(GameTest.CreateTestAsHost());
                queue.Add(new Wait(1.0f));

                int iteration = j;
                queue.Add(() =>
                {
                    Logger.Debug.Info("");
                    Logger.Debug.Info("");
                    Logger.Debug.Info($"{iteration}/{ITERATIONS} done");
                    Logger.Debug.Info("");
                    Logger.Debug.Info("");
                });
            }

            mRoot = queue;
            updateDispatcher.Register(this);
        }
        #endregion
    }
}
