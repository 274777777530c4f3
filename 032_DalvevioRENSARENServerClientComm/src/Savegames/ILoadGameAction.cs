/*
 * Applies a loaded save state to a gameworld instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
	public interface ILoadGameAction
	{
		void Apply(IGameworldInstance gameworldInstance);
	}
}
