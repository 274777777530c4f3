/*
 * Runs one function off the calling thread on a BackgroundWorker and hands its outcome to
 * ResultAction. Run packs the function and its context into BackgroundThreadArguments. RunThread
 * calls the function with a progress callback and wraps its return value or exception in a
 * BackgroundThreadResult. Progress and completion reach ProgressChangedAction and ResultAction
 * through the worker's events. ResultAction must be set before Run, and each instance runs only
 * once; with DebugInMainThread the same steps run synchronously on the caller's thread.
 */
using System;
using System.ComponentModel;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Threading
{
    public class BackgroundThread : IDisposable
    {
        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        // ReSharper disable once MemberCanBePrivate.Global
        public Action<BackgroundThreadResult> ResultAction { get; set; }

        // ReSharper disable once MemberCanBePrivate.Global
        public Action<int, IBackgroundThreadContext> ProgressChangedAction { get; set; }
        private readonly BackgroundWorker mBackgroundWorker;
        private BackgroundThreadArguments mBackgroundThreadArguments;

        public bool DebugInMainThread { get; set; }

        public BackgroundThread()
        {
            // WorkerReportsProgress must be true, or BackgroundWorker.ReportProgress throws.
            mBackgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true
            };
            mBackgroundWorker.DoWork += RunThread;
            mBackgroundWorker.ProgressChanged += OnProgressChanged;
            mBackgroundWorker.RunWorkerCompleted += ThreadJoined;
        }

        public void Run(Func<IBackgroundThreadContext, Action<int>, object> threadFunction, IBackgroundThreadContext context)
        {
            // A second call throws because the arguments stored by the first call are still set.
            if (mBackgroundThreadArguments != null)
                throw new Exception("BackgroundThread.Run(): Run was already executed on this thread!");

            mBackgroundThreadArguments = new BackgroundThreadArguments
            {
                ThreadFunction = threadFunction,
                Context = context,
                Worker = mBackgroundWorker,
                Thread = this
            };

            if (ResultAction == null)
                throw new ArgumentNullException(nameof(ResultAction));

            // Mimics the worker: RunThread fills the event's Result, and ThreadJoined then
            // receives it as if the worker had completed without error or cancellation.
            if (DebugInMainThread)
            {
                var doWorkEvent = new DoWorkEventArgs(mBackgroundThreadArguments);
                RunThread(mBackgroundWorker, doWorkEvent);
                ThreadJoined(mBackgroundWorker, new RunWorkerCompletedEventArgs(doWorkEvent.Result, null, false));
                return;
            }

            // The argument object is handed to DoWork, but RunThread reads the field instead.
            mBackgroundWorker.RunWorkerAsync(mBackgroundThreadArguments);
        }

        /// <summary>
        /// Exceptions from the function are caught, logged and stored in the result, so completion
        /// always delivers a BackgroundThreadResult carrying either a Result or an Exception.
        /// </summary>
        private void RunThread(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            var result = new BackgroundThreadResult(mBackgroundThreadArguments);

            try
            {
                // The function receives the context and a callback that forwards an int percentage
                // to ReportProgress.
                result.Result = mBackgroundThreadArguments.ThreadFunction(mBackgroundThreadArguments.Context,
                    (p) => ReportProgress(p, mBackgroundThreadArguments));
            }
            catch (Exception exc)
            {
                result.Exception = exc;
                Logger.Debug.Error(
                    $"BackgroundThread.RunThread():  Exception thrown:\n{exc}\n<<STACKTRACE-INNER-START>>\n{exc.StackTrace}\n<<STACKTRACE-INNER-END>>");
            }

            doWorkEventArgs.Result = result;
        }

        /// <summary>
        /// In debug mode the handler is called directly; otherwise the worker raises
        /// ProgressChanged. The context travels as UserState so that OnProgressChanged can hand it
        /// back.
        /// </summary>
        private void ReportProgress(int percentage, BackgroundThreadArguments backgroundThreadArguments)
        {
            if (DebugInMainThread)
            {
                if (backgroundThreadArguments != null)
                    OnProgressChanged(mBackgroundWorker, new ProgressChangedEventArgs(percentage, backgroundThreadArguments.Context));
                else
                    OnProgressChanged(mBackgroundWorker, new ProgressChangedEventArgs(percentage, null));
            }
            else
            {
                if (backgroundThreadArguments != null)
                    mBackgroundWorker.ReportProgress(percentage, backgroundThreadArguments.Context);
                else
                    mBackgroundWorker.ReportProgress(percentage);
            }
        }

        /// <summary>
        /// Exceptions thrown by the callback are logged and swallowed, so they do not stop later
        /// progress reports.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChangedAction != null)
            {
                try
                {
                    ProgressChangedAction(e.ProgressPercentage, e.UserState as IBackgroundThreadContext);
                }
                catch (Exception exc)
                {
                    Logger.Debug.Error(
                        $"BackgroundThread.OnProgressChanged(): Exception thrown:\n{exc}");
                }
            }
        }

        /// <summary>
        /// Exceptions from ResultAction are logged and not rethrown.
        /// </summary>
        private void ThreadJoined(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ResultAction(e.Result as BackgroundThreadResult);
            }
            catch (Exception exc)
            {
                Logger.Debug.Error(
                    $"BackgroundThread.ThreadJoined(): Exception thrown:\n{exc}");
            }
        }

        public void Dispose()
        {
            mBackgroundWorker.Dispose();
        }
    }

    /// <summary>
    /// Bundles everything one run needs; its setters are internal, so only this assembly fills it.
    /// </summary>
    public class BackgroundThreadArguments
    {
        public BackgroundWorker Worker { get; internal set; }
        public BackgroundThread Thread { get; internal set; }
        public IBackgroundThreadContext Context { get; internal set; }
        public Func<IBackgroundThreadContext, Action<int>, object> ThreadFunction { get; internal set; }
    }
}
