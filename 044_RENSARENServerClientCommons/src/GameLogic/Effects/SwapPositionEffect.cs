/*
 * Exchanges the grid positions of the activity's source and target agents through the locomotion
 * system. After each of the two moves it records a move feedback and merges any trigger feedback
 * that move consumed.
 */
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SwapPositionEffect : AnEffect
	{
		public SwapPositionEffect()
			: base(GameLogicIDs.CombatFormulaIdentifiers.SwapPositionEffect)
		{
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			IEntitySystem entitySystem = activityParameters.GameworldInstance.EntitySystem;
			Agent agent1 = entitySystem[(int)activityParameters.Source.Id];
			Agent agent2 = entitySystem[(int)activityParameters.Target.Id];
			// Both positions are read before either move, so the second move sends the target to
			// the source's original tile rather than its new one.
			IntVector2D position1 = entitySystem.GetComponent<IPositionComponent>(agent1).GridPosition;
			IntVector2D position2 = entitySystem.GetComponent<IPositionComponent>(agent2).GridPosition;

			ILocomotionSystem locomotionSystem = activityParameters.GameworldInstance.LocomotionSystem;
			LocomotionSystemFeedback locomotionFeedback1 = locomotionSystem.MoveAgentTo(agent1.Id, position2);
			activityParameters.EffectFeedbackBuilder.AddLogicEffectFeedback(agent1.Id, new AgentMoveEffectFeedback(locomotionFeedback1.AgentId, locomotionFeedback1.TargetPosition));
			// Trigger feedback from the first move is merged before the second move starts, which
			// keeps the timeslice in the order the moves happen.
			activityParameters.EffectFeedbackBuilder.MergeTimeslice(locomotionFeedback1.ConsumedTriggerFeedback);
			LocomotionSystemFeedback locomotionFeedback2 = locomotionSystem.MoveAgentTo(agent2.Id, position1);
			activityParameters.EffectFeedbackBuilder.AddLogicEffectFeedback(agent2.Id, new AgentMoveEffectFeedback(locomotionFeedback2.AgentId, locomotionFeedback2.TargetPosition));
			activityParameters.EffectFeedbackBuilder.MergeTimeslice(locomotionFeedback2.ConsumedTriggerFeedback);
		}
	}
}
#pragma warning restore 1591
