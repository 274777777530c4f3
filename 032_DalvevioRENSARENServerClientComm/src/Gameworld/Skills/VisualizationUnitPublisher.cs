/*
 * Recorder that, when disposed, hands a non-empty recording to the gameworld's presentation
 * system.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class VisualizationUnitPublisher : AVisualizationUnitRecorder
    {
        private readonly IGameworldPresentationSystem mPresentationSystem;

        public VisualizationUnitPublisher(IGameworldInstance gameworldInstance) : base(gameworldInstance)
        {
            mPresentationSystem = gameworldInstance.GameworldPresentationSystem;
        }

        /// <summary>
        /// Runs on Dispose. Nothing happens when nothing was recorded or when the gameworld has no
        /// presentation system.
        /// </summary>
        protected override void OnRecordingStopped()
        {
            if (Result.Visualizations.IsEmpty())
            {
                return;
            }

            mPresentationSystem?.VisualizeSkillResult(Result);
        }
    }
}
