/*
 * Holds the single visual entity currently targeted and notifies listeners on every SetTarget
 * call, including repeats of the same target or a null target, in which case Entity also reads
 * null.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using System.Linq;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Selection
{
    public class SelectedEntity : ISelectedEntity
    {
        public Entity Entity
        {
            get { return VisualEntity != null ? VisualEntity.Entity : null; }
        }

        public IGenericVisualEntity VisualEntity { get; private set; }

        /// <summary>
        /// Plain list instead of a delegate field, so the same handler can be added more than once
        /// and Remove drops only its first occurrence.
        /// </summary>
        private readonly List<EventHandler> mOnActiveTargetChanged = new List<EventHandler>();

        public void SetTarget(IGenericVisualEntity visualEntity)
        {
            VisualEntity = visualEntity;
            InvokeActiveTargetChanged(EventArgs.Empty);
        }

        public event EventHandler OnTargetChanged
        {
            add { mOnActiveTargetChanged.Add(value); }
            remove { mOnActiveTargetChanged.Remove(value); }
        }

        private void InvokeActiveTargetChanged(EventArgs eventArgs)
        {
            // Handlers run last-subscribed first; Reverse buffers the list before invoking, and
            // OfType skips null entries.
            foreach (var handler in mOnActiveTargetChanged.OfType<EventHandler>().Reverse())
            {
                handler.Invoke(this, eventArgs);
            }
        }
    }
}
