/*
 * A region of grid cells that answers membership tests by position.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface ICellArea
	{
		bool Contains(IntVector2D position);
	}
}
