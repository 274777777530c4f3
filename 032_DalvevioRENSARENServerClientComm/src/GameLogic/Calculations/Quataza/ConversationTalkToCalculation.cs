/*
 * Adds, for the calculation's target, a conversation result with the source entity, the text
 * reference "TalkTo" and an empty text parameter.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class ConversationTalkToCalculation : AnEntityCalculation {
        public ConversationTalkToCalculation() {

        }

        public override void ApplyTo(EntityCalculationParameters parameters) {
			parameters.ResultBuilder.AddEntityResult(parameters.Target, new ConversationCalculationResult(parameters.Target, parameters.Source, "TalkTo", ""));
		}
    }
}
