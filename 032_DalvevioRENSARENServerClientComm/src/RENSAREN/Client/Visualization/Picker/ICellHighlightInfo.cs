/*
 * Exposes three read-only facts about a highlighted cell: its cover, its concealment type and how
 * it blocks line of sight.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

// ReSharper disable CheckNamespace

namespace RENSAREN.Client.Visualization.Picker
{
	public interface ICellHighlightInfo
	{
		ICover Cover { get; }
		CellConcealmentType Concealment { get; }
		CellLoSBlockingType LineOfSight { get; }
	}
}
