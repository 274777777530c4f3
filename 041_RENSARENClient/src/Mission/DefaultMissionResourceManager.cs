/*
 * Collects disposable mission resources and releases them together, then runs an optional engine
 * clean-up callback. Dispose walks the list from last added to first and catches each failure so
 * later resources still get disposed. Once all have been tried, it throws one
 * DisposeMissionResourceException carrying every failure. The callback runs only when no resource
 * failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Mission
{
    public sealed class DefaultMissionResourceManager : IMissionResourceManager, IDisposable
    {
        private readonly Action mEngineCleanUpAction;
        private readonly List<IDisposable> mDisposableResources = new List<IDisposable>();

        public DefaultMissionResourceManager(Action engineCleanUpAction)
        {
            mEngineCleanUpAction = engineCleanUpAction;
        }

        public void Add(IDisposable disposableResource)
        {
            mDisposableResources.Add(disposableResource);
        }

        /// <summary>
        /// Disposes all resources in <see cref="mDisposableResources"/> in
        /// reversed order that they were added to the manager.
        /// </summary>
        public void Dispose()
        {
            List<Exception> exceptions = new List<Exception>();
            for (var i = mDisposableResources.Count - 1; i >= 0; --i)
            {
                var resource = mDisposableResources[i];
                try
                {
                    resource.Dispose();
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }
            }

            // Cleared even when failures occurred, so calling Dispose again does not dispose the
            // same resources a second time.
            mDisposableResources.Clear();
            if (exceptions.Any())
            {
                throw new DisposeMissionResourceException(exceptions);
            }
            mEngineCleanUpAction?.Invoke();
        }
    }
}
