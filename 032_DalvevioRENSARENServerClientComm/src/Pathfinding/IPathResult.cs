/*
 * Describes a found path: cost, positions, entries, count, locomotion parameters and truncation.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IPathResult
	{
		float MovementCost { get; }
		IEnumerable<IntVector2D> Positions { get; }
		/// <summary>
		/// Positions gives only coordinates, while Entries gives the fuller per-step records as an
		/// array.
		/// </summary>
		PathResultEntry[] Entries { get; }

		int Count { get; }
		/// <summary>
		/// Parameters is the only settable member, so locomotion settings can be attached after the
		/// path is found.
		/// </summary>
		ILocomotionParameters Parameters { get; set; }
		bool Truncated { get; }
	}
}
