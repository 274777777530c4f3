/*
 * Records every visualization item raised through the publisher's OnActivityVisualization event,
 * from construction until Dispose, into Result. Subclasses decide what happens to Result:
 * collectors hand it out, and the publisher forwards it in OnRecordingStopped.
 * IdentifiableVisualization pairs an item with its Guid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public abstract class AVisualizationUnitRecorder : IDisposable
    {
        protected readonly IVisualizationPublisher Publisher;
        protected readonly VisualizationUnit Result;

        protected AVisualizationUnitRecorder(IGameworldInstance gameworldInstance) : this(gameworldInstance.VisualizationPublisher)
        {
        }

        /// <summary>
        /// Subscribing in the constructor starts recording at once. Until Dispose unsubscribes, the
        /// recorder keeps collecting and stays referenced by the publisher.
        /// </summary>
        protected AVisualizationUnitRecorder(IVisualizationPublisher publisher)
        {
            Publisher = publisher;
            Publisher.OnActivityVisualization += OnNewVisualization;
            Result = new VisualizationUnit();
        }

        /// <summary>
        /// Unsubscribing before OnRecordingStopped keeps anything the hook publishes out of Result.
        /// </summary>
        public void Dispose()
        {
            Publisher.OnActivityVisualization -= OnNewVisualization;
            OnRecordingStopped();
        }

        /// <summary>
        /// Events without a VisualItem are ignored.
        /// </summary>
        private void OnNewVisualization(object sender, VisualizationSkillEventArgs e)
        {
            if (e.VisualItem != null)
            {
                AddResult(e.Guid, e.VisualItem);
            }
        }

        protected void AddResult(Guid guid, IVisualizationItem visualizationItem)
        {
            Result.AddSkillResult(guid, visualizationItem);
        }

        protected virtual void OnRecordingStopped()
        {
        }
    }

    /// <summary>
    /// Immutable pairing of a visualization item with the Guid it was published under.
    /// </summary>
    public class IdentifiableVisualization
    {
        public Guid Id { get; private set; }
        public IVisualizationItem Visualization { get; private set; }

        public IdentifiableVisualization(Guid id, IVisualizationItem visualization)
        {
            Id = id;
            Visualization = visualization;
        }
    }
}
