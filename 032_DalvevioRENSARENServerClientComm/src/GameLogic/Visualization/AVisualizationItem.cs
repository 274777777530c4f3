/*
 * Base for visualization steps. Start logs the beginning, runs Execute, and logs the end at once
 * unless Execute asked for a finish callback. An item that did so stays unfinished until that
 * callback or End runs.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization
{
    public abstract class AVisualizationItem : IVisualizationItem
    {
        /// <summary>
        /// Starts true so items that never request a callback count as finished as soon as Execute
        /// returns.
        /// </summary>
        bool mFinished = true;

        public abstract void Execute();

        public void Start()
        {
            VisualizationQueueLogger.Instance?.StartVisualization(this);
            Execute();
            if (mFinished)
            {
                VisualizationQueueLogger.Instance?.EndVisualization(this);
            }            
        }

        public virtual IVisualizationItem GetInnerItem()
        {
            return null;
        }

        public virtual bool IsFinished()
        {
            return mFinished;
        }

        public virtual bool IsAllowedToTimeout()
        {
            return false;
        }

        /// <summary>
        /// Calling this marks the item unfinished, so Start will not log its end. The returned
        /// callback (or End) must then be invoked exactly once.
        /// </summary>
        protected Action GetFinishCallback()
        {
            mFinished = false;
            return Finished;
        }

        /// <summary>
        /// Calling End on an item that is already finished, including one that never requested a
        /// callback, logs the double-callback error.
        /// </summary>
        public void End()
        {
            Finished();
        }

        /// <summary>
        /// A second call only logs an error and does not log the end again; the item ends up
        /// finished either way.
        /// </summary>
        void Finished()
        {
            if (mFinished)
            {
                Logger.Default.Error($"{GetType().Name} double callback");
            }
            else
            {
                VisualizationQueueLogger.Instance?.EndVisualization(this);
            }
            mFinished = true;
        }
    }
}
