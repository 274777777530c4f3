/*
 * A presentation system that is itself an IGameworldPresentationSystem and collects further ones
 * through Add.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface ICompositeGameworldPresentationSystem : IGameworldPresentationSystem
	{
		void Add(IGameworldPresentationSystem gameworldPresentationSystem);
	}
}
