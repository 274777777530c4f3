/*
 * Records where the source entity stands when the logic state is applied. It later asks the
 * visualization factory for a dialogue item between source and target, using the stored text
 * reference and parameter.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ConversationCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;
		private readonly string mTextParameter;
		private readonly string mTextReference;
	    private IntVector2D mSourcePosition;

	    public ConversationCalculationResult(Entity target, Entity source, string textReference, string textParameter) : base(target) {
	        mTextReference = textReference;
	        mTextParameter = textParameter;
	        mSource = source;
	    }

	    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
	        // The position is captured during the logic step, so the dialogue is placed where the
	        // source stood then. If visualization ran before this, it would pass the default
	        // vector.
	        mSourcePosition = mSource.GetAgentGridPosition();

	        return LogicStateResult.Continue;
	    }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
			return visualizationItemFactory.CreateDialogueVisualizationItem(mSource, mSourcePosition, Target, mTextReference, mTextParameter);
		}
    }
}
