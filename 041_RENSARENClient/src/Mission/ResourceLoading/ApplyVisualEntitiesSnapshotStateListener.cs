/*
 * Applies a saved visual entity registry snapshot once the simulation starts. OnStart does not
 * touch the registry itself. It publishes an ActionAsVisualizationItem whose action calls
 * ApplySnapshot, so the registry changes only when that item is run, in its published order among
 * other visualization items. OnStop does nothing.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    //--------------------------------------------------------------------------
    public class ApplyVisualEntitiesSnapshotStateListener : ISimulationStateListener
    {
        //--------------------------------------------------------------------------
        private readonly VisualEntityRegistrySnapshot mVisualEntitiesSnapshot;
        /// <summary>
        /// This is the registry from the mission's interaction services; the snapshot is written
        /// into this instance.
        /// </summary>
        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        //--------------------------------------------------------------------------
        public ApplyVisualEntitiesSnapshotStateListener(VisualEntityRegistrySnapshot visualEntitiesSnapshot, IVisualEntityRegistry visualEntityRegistry)
        {
            this.mVisualEntitiesSnapshot = visualEntitiesSnapshot;
            this.mVisualEntityRegistry = visualEntityRegistry;
        }

        //--------------------------------------------------------------------------
        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {

            // The lambda captures both fields, so the same snapshot and registry are used whenever
            // the item runs.
            gameworldInstance.VisualizationPublisher.Publish(new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback.ActionAsVisualizationItem(() =>
            {
                mVisualEntityRegistry.ApplySnapshot(mVisualEntitiesSnapshot);
            }));
        }

        //--------------------------------------------------------------------------
        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
        }
    }
}
