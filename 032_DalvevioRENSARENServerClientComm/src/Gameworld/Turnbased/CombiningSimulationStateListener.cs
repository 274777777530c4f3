/*
 * Forwards simulation start and stop notifications to a fixed set of listeners, in the order the
 * sequence yielded them. The sequence is copied with ToList at construction, so later changes to
 * the source are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class CombiningSimulationStateListener : ISimulationStateListener
    {
        private readonly List<ISimulationStateListener> mSimulationPhaseListeners;

        /// <summary>
        /// ToList enumerates the input once; a null argument throws ArgumentNullException here.
        /// </summary>
        public CombiningSimulationStateListener(IEnumerable<ISimulationStateListener> startPhaseListeners)
        {
            mSimulationPhaseListeners = startPhaseListeners.ToList();
        }

        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            // An exception from one listener stops the loop, and later listeners are not notified.
            foreach (ISimulationStateListener listener in this.mSimulationPhaseListeners)
            {
                listener.OnStart(gameworldInstance, simulation);
            }
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
            foreach (ISimulationStateListener listener in this.mSimulationPhaseListeners)
            {
                listener.OnStop(victoriousPlayers);
            }
        }
    }
}
