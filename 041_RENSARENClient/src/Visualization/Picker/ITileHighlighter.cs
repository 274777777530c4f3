/*
 * Highlights one runtime grid cell for the active entity and clears that highlight.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Selection;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface ITileHighlighter
	{
        void Highlight(IRuntimeGridCell cell, IActiveEntity activeEntity);  
        void Clear();
	}
}
