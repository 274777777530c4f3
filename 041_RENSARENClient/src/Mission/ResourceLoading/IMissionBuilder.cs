using System;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    /// <summary>
    /// We need this as a separate unit because some Gameworld Instances depend on an initialized VisualizationManager.
    /// Therefore we needed to add multiple steps that can be processed serially.
    /// Example: the FieldOfViewVisualizations needs the VisualizationManager, so, it is a separate step, that can set
    /// the reference when the VisualizationManager ist initialized.
    /// </summary>
    public interface IMissionBuilder : IDisposable
    {
        /// <summary>
        /// Steps run in the order they were added; each one starts only after the step before it
        /// has finished.
        /// </summary>
        void Add( IMissionBuildStep missionBuildStep );
        void Start();
    }
}
