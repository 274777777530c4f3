using System;
using System.Diagnostics;
using RENSAREN.Core.Compatibility.Logging;



namespace RENSAREN.Client
{
    /// <summary>
    /// redirects the Debug.Assert messages to the logger  
    /// all other messages are logged as debug info
    /// </summary>
    public class UnityTraceListener : TraceListener
    {
        /// <summary>
        /// Logs the failure, then throws so that a failed assertion stops execution instead of
        /// continuing.
        /// </summary>
        public override void Fail(string message)
        {
            string fullMessage = string.Format("Application failure: {0}",message);
            Logger.Default.Error(fullMessage);
            
            throw new ApplicationException(message);
        }

        public override void Write(string message)
        {
            Logger.Debug.Info(message);
        }

        public override void WriteLine(string message)
        {
            Logger.Debug.Info(message);
        }
    }
}
