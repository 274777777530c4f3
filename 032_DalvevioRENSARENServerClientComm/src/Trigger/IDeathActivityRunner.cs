/*
 * Runs the death activities for a given entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public interface IDeathActivityRunner
	{
		void Run(Entity entity);
	}
}
