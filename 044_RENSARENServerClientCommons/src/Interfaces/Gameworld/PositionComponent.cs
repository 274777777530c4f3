/*
 * Position component whose footprint is a single cell: the blocked set holds only its own current
 * grid position.
 */
using RENSAREN.Core.Compability.Interfaces;
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public class PositionComponent : APositionComponent
	{
		public PositionComponent(IntVector2D gridPosition, IntVector2D viewDirection)
			: base(gridPosition, viewDirection)
		{
		}

		public override IEnumerable<IntVector2D> BlockedGridPositions
		{
			get
			{
				// The iterator runs lazily, so GridPosition is read when the sequence is
				// enumerated, not when the property is fetched.
				yield return GridPosition;
			}
		}
	}
}
