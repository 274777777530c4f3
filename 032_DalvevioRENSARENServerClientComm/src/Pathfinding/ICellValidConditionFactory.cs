/*
 * Creates a cell validity condition for a given entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	/// <summary>
	/// As an IInstantiableComponent, the factory is itself a component.
	/// </summary>
	public interface ICellValidConditionFactory : IInstantiableComponent
	{
		ICellValidCondition Create(Entity entity);		
	}
}
