/*
 * Top-level AI system: a gameworld system that also listens to turn phases and presentation,
 * exposes the AI team repository, and is told when an entity's control status changes.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAISystem : IGameworldPresentationSystem, ITurnPhaseListener, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldSystem
    {
        IAITeamRepository TeamRepository { get; }
        void OnControlStatusChanged(Entity entity);
    }
}
