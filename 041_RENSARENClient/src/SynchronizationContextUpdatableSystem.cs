/*
 * Plugs the shared SynchronizationContextUpdater singleton into the update loop and exposes its
 * synchronization context. The constructor overwrites the singleton's UpdateRateInSeconds, so all
 * instances share one updater and the last one constructed sets the rate. Update feeds the updater
 * the fixed delta time, not the frame delta.
 */
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Core.Unity;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client
{
    [IgnoreForCoverage]
    public class SynchronizationContextUpdatableSystem : IUpdatableSystem
    {
        private readonly SynchronizationContextUpdater mSynchronizationContextUpdater;

        public ISynchronizationContext Context
        {
            get { return mSynchronizationContextUpdater.SynchronizationContext; }
        }

        public SynchronizationContextUpdatableSystem(float updateRateInSeconds)
        {
            mSynchronizationContextUpdater = SynchronizationContextUpdater.Instance;
            mSynchronizationContextUpdater.UpdateRateInSeconds = updateRateInSeconds;
        }

        public void Update(IDeltaTime delta)
        {
            mSynchronizationContextUpdater.Update(delta.FixedDeltaTime);
        }
    }
}
