/*
 * Presents the gameworld: it has a start call, shows skill results as visualization units and
 * follows turn phases.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    public interface IGameworldPresentationSystem : ITurnPhaseListener
    {
        void VisualizeSkillResult(VisualizationUnit visualizationUnit);
        void StartGameworld();
    }
}
