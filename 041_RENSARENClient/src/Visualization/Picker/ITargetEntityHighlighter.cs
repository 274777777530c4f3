/*
 * Highlights any number of entities passed as params, clears them, and switches whether the active
 * entity may be highlighted.
 */
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface ITargetEntityHighlighter
	{
		void Clear();
		void Highlight(params HighlightedEntity[] highlightedEntities);
        void SetCanHighlightActiveEntity(bool canHighlight);
	}
}
