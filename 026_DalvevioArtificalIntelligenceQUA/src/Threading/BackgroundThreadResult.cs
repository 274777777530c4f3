/*
 * Carries the outcome of background work: the arguments it ran with, a result object, and any
 * exception. Success means only that no exception was recorded; the result itself is not checked.
 */
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Threading
{
    public class BackgroundThreadResult
    {
        private readonly BackgroundThreadArguments mBackgroundThreadArguments;

        public BackgroundThreadArguments BackgroundThreadArguments => mBackgroundThreadArguments;

        public bool Success => Exception == null;

        /// <summary>
        /// The setters are internal, so only code in the same assembly can record the exception or
        /// the result.
        /// </summary>
        public Exception Exception { get; internal set; }

        public object Result { get; internal set; }

        public BackgroundThreadResult(BackgroundThreadArguments backgroundThreadArguments)
        {
            mBackgroundThreadArguments = backgroundThreadArguments;
        }
    }
}
