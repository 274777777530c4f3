/*
 * Payload describing a last known position: its type, the entity it concerns and the grid
 * position.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
	public class LastKnownPositionData
	{
		public LastKnownPositionType Type { get; set; }
		public Entity Entity { get; set; }
		public IntVector2D Position { get; set; }
	}
}
