/*
 * Unregisters an entity from the entity system and plays any visualization the unregistering
 * produces as a nested item. The item counts as finished when nothing was produced or the nested
 * item has finished. Timeout permission is delegated to the nested item and is denied when there
 * is none.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards {
    public class UnregisterEntityVisualizationItem : AVisualizationItem {
        
        private readonly IGameworldInstance mGameworldInstance;
        private readonly Entity mEntity;
        private IVisualizationItem mInnerVisualization;

        public UnregisterEntityVisualizationItem(IGameworldInstance gameworldInstance, Entity entity) {
            mGameworldInstance = gameworldInstance;
            mEntity = entity;
        }

        public override void Execute() {
            // The collector scope wraps the Unregister call so that visualization items raised
            // during it are gathered and then fetched as one queue before the scope ends.
            using (var visualizationItemCollector = new VisualizationItemCollector(mGameworldInstance)) {
                mGameworldInstance.MetaSystemsContext.EntitySystem.Unregister(mEntity);
                mInnerVisualization = visualizationItemCollector.FetchVisualizationQueue();
            }
            // A null queue means unregistering produced nothing to show; in that case IsFinished
            // returns true at once.
            if (mInnerVisualization != null) {
                // The nested item is logged as a child of this item, when a logger instance
                // exists, before it is started.
                VisualizationQueueLogger.Instance?.StartChild(this, mInnerVisualization);
                mInnerVisualization.Start();
            }
        }

        /// <summary>
        /// Exposes the nested item; it stays null until Execute has run or when nothing was
        /// collected.
        /// </summary>
        public override IVisualizationItem GetInnerItem() {
            return mInnerVisualization;
        }

        public override bool IsFinished() {
            return mInnerVisualization == null || mInnerVisualization.IsFinished();
        }

        /// <summary>
        /// With no nested item this returns false, even though IsFinished already returns true.
        /// </summary>
        public override bool IsAllowedToTimeout() {
            return mInnerVisualization != null && mInnerVisualization.IsAllowedToTimeout();
        }
    }
}
