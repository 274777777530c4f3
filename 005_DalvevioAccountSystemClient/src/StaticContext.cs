/*
 * Holds the state shared by every session of one game, as built by StaticContextFactory.
 * HeartbeatRate sets the interval of each session's SequentialTimer.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Diagnostic;

namespace Dalvevio.AccountSystem.Client
{
    [DataOnlyObject]
    internal sealed class StaticContext
    {
        public string GameName { get; set; }

        public TimeSpan HeartbeatRate { get; set; }

        public IAccountSystemService AccountSystem { get; set; }

        public IAccountSystemWebCommunication AccountSystemWebCommunication { get; set; }

        /// <summary>
        /// Shares one PromiseListCache with its name factory.
        /// </summary>
        public PromiseCaches.IDisplayNameCache DisplayNameCache { get; set; }

        public ISessionFactory SessionFactory { get; set; }

        public ILogger Logger { get; set; }
    }
}
