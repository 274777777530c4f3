/*
 * Refills an entity's action budgets. Applying the operation resets both the standard-action and
 * the movement-action status values, which are looked up by their gameplay IDs on the target's
 * single IStatusValueContainer component, and yields no operation feedback.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Conditions;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;


namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class RefillActionsOperation : APermanentCompositeOperation 
	{

    
		protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
		{
            IStatusValueContainer statusValues = target.SingleComponent<IStatusValueContainer>();
            statusValues[GameLogicIDs.Gameplay.StatusValueStandardActions].Reset();
            statusValues[GameLogicIDs.Gameplay.StatusValueMovementActions].Reset();

            yield break;
		}
	}


}
