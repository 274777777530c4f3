/*
 * Highlighter for a single cell of a runtime grid, driven by an activity evaluation result. Unlike
 * the entity highlighter, its Highlight returns a bool to the caller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
	public interface IPositionHighlighter : IHighlighter
	{
		bool Highlight( IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult );
	}
}
