/*
 * Highlighter that marks a visual entity according to an activity evaluation result, on top of the
 * inherited Clear and Initialize.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
	public interface IEntityHighlighter : IHighlighter
	{
        void Highlight( IGenericVisualEntity visualEntity, ActivityEvaluationResult activityEvaluationResult );
    }
}
