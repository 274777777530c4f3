/*
 * Creates, for the given entity, a conversation result between it and the calculation source,
 * using DialogueIdentifier and an empty string as the last argument.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class StartConversationCalculation : ASharedEntityCalculation
	{
		public string DialogueIdentifier { get; set; }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			return new ConversationCalculationResult(entity, calculationParameters.Source, DialogueIdentifier, string.Empty);
		}
	}
}
