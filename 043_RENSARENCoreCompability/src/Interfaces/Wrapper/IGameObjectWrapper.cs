/*
 * Exposes a read-only world position as a Vector2D.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Wrapper
{
	public interface IGameObjectWrapper
	{
		Vector2D WorldPosition { get; }
	}
}
