/*
 * Contract with a single member, Bark, which takes a gameworld instance and a text reference
 * string.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Visualization.Agents
{
	public interface IBarkVisualEntity
	{
		void Bark( IGameworldInstance instance, string textReference );
	}
}
