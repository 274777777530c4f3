/*
 * Starts a conversation from an examine action. It reads the dialogue identifier from the target's
 * examine definition and adds a conversation result for the source. If the target lacks that
 * component, it logs an error instead.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ConversationExamineCalculation : AnEntityCalculation
	{
		public ConversationExamineCalculation() {}

		public override void ApplyTo( EntityCalculationParameters parameters )
		{
			if ( parameters.Target.TryGetComponent( out ExamineDefinitionComponent examineDefinitionComponent ) )
			{
				string dialogueId = examineDefinitionComponent.Identifier;
				// The first constructor argument is null here, whereas the look-at variant passes
				// the target-selection entity in that slot.
				parameters.ResultBuilder.AddSourceResult( new ConversationCalculationResult( null, parameters.Source, dialogueId, string.Empty ) );
			}
			else
			{
				Logger.Default.Error( $"{ nameof( ConversationExamineCalculation ) }(source: { parameters.Source }, target: { parameters.Target }): target is missing { nameof( ExamineDefinitionComponent ) }" );
			}
		}
	}
}
