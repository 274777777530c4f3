/*
 * Prepares a Unity client connection and sends library log events to the Unity console. Creating
 * an instance makes it the extern logger if none is set yet. onPreStart then fetches the socket
 * policy for the target host, and the prefetch flag skips later fetches after one success.
 */
namespace PrilaVik.Client.Addons.Unity
{
    using TormeTo.Logging;
    using JalroRix.Addons;
    
    using UnityEngine;
    
    public class BelleRo : IClientAddon, IExternLogger
    {
        /// <summary>
        /// Set only after a successful prefetch; a failed fetch leaves it false, so the next start
        /// tries again.
        /// </summary>
        bool allreadyPrefetched = false;

        public BelleRo()
        {
            if (!Logger.HasExternLogger)
            {
                Logger.SetExternLogger(this);
            }
        }

        public bool onPreStart(string address)
        {
            if (address.StartsWith("MEMORY"))
                return true;

            if (!prefetchUnity(address))
            {
                return false;
            }

            return true;
        }

        private bool prefetchUnity(string address)
        {
            if (!Application.webSecurityEnabled)
            {
                logger_.Info("No webSecurityEnabled: socketpolicy file skipped");
                return true;
            }

            if (allreadyPrefetched)
            {
                logger_.Warn("Allready prefeched, not prefetching again");
                return true;
            }

            string host = address.ToLower();
            while (host.Contains("/"))
                host = host.Substring(host.LastIndexOf("/") + 1);
            if (host.Contains(":"))
                host = host.Remove(host.IndexOf(":"));

            logger_.Debug("Prefetching Socket Policy for Unity " + host + ":843");
            // Waits up to 60000 ms for the policy served on port 843 of the host.
            if (!Security.PrefetchSocketPolicy(host, 843, 60000))
            {
                allreadyPrefetched = false;
                // Inside the editor a missing policy still lets the start go on; anywhere else the
                // start is refused.
                if (Application.isEditor)
                {
                    logger_.Warn("Unity Socket Policy could not be found for " + address + " " + host + ":843, but inside the editor this might be correct.");
                    return true;
                }
                else
                {
                    logger_.Fatal("Unity Socket Policy could not be found for " + address + " " + host + ":843");
                    return false;
                }
            }
            else
            {
                allreadyPrefetched = true;
                return true;
            }

        }

        public void LogEvent(LogLevel level, string txt, string namespaceName)
        {
            // The namespace is added in brackets after the text, so "msg" from "Net" becomes
            // "msg[Net]".
            if (namespaceName == null)
                namespaceName = "";
            else
                namespaceName = "[" + namespaceName + "]";

            txt = txt + namespaceName;
            // Error-or-higher levels go to LogError and warnings to LogWarning; any other level is
            // dropped.
            if (level >= LogLevel.LEVEL_ERROR)
            {
                Debug.LogError(level + " " + txt);
            }
            else if (level == LogLevel.LEVEL_WARNING)
            {
                Debug.LogWarning(level + " " + txt);
            }
        }
        private static ILogger logger_ = LogManager.GetLoggerByType(typeof(BelleRo));
    }
}
