/*
 * A presentation system that also listens to turn phases and takes further presentation systems
 * through Add.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    public interface ICompositeGameworldPresentationSystem : IGameworldPresentationSystem, ITurnPhaseListener
    {
        void Add(IGameworldPresentationSystem gameworldPresentationSystem);
    }
}
