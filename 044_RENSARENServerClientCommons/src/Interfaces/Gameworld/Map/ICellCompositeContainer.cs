/*
 * Looks up the IComposite placed at a grid position.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface ICellCompositeContainer
	{
		IComposite GetCompositeAt(IntVector2D position);
	}
}
