/*
 * Highlights the cover around a grid cell, using its neighbouring cover entries and a given
 * entity, and can clear that highlight.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface ICoverHighlighter
	{
        void Highlight(IRuntimeGridCell cell, IEnumerable<NeighbouringCover> neighbors, Entity entity);
	    void Clear();
	}
}
