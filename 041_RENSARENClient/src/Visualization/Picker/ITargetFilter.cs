/*
 * Predicate that decides whether an entity is an allowed target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface ITargetFilter
	{
		bool IsAllowed(Entity entity);
	}
}
