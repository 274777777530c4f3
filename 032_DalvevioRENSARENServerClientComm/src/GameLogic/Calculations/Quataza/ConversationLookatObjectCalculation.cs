/*
 * Starts a conversation from a look-at object. The dialogue id comes from the
 * LookatObjectComponent on the activity's target-selection entity, and the conversation result is
 * added for the source.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ConversationLookatObjectCalculation : ASourceCalculation
	{
		public override void ApplyTo( ActivityParameters activityContext )
		{
			if ( activityContext.EntityForTargetSelection.TryGetComponent( out LookatObjectComponent lookatObjectComponent ) )
			{
				string dialogueId = lookatObjectComponent.DialogueId;
				activityContext.ResultBuilder.AddSourceResult( new ConversationCalculationResult( activityContext.EntityForTargetSelection, activityContext.Source, dialogueId, string.Empty ) );
			}
			else
			{
				// On this path no conversation result is added, so the only trace of the miss is
				// this error log.
				Logger.Default.Error( $"{ nameof( ConversationLookatObjectCalculation ) }(source: { activityContext.Source }): source is missing { nameof( LookatObjectComponent ) }" );
			}
		}
	}
}
