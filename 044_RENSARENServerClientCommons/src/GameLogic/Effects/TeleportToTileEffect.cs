/*
 * Moves the activity's source agent, not its target, to the activity's target grid position
 * through the locomotion system. It then records the move feedback and merges any trigger feedback
 * consumed during the move.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class TeleportToTileEffect : AnEffect
	{
		public TeleportToTileEffect()
			: base(GameLogicIDs.CombatFormulaIdentifiers.TeleportToTileEffect)
		{
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			IEntitySystem entitySystem = activityParameters.GameworldInstance.EntitySystem;
			ILocomotionSystem locomotionSystem = activityParameters.GameworldInstance.LocomotionSystem;
			IEffectFeedbackBuilder effectFeedbackBuilder = activityParameters.EffectFeedbackBuilder;
			Agent agent = entitySystem[(int)activityParameters.Source.Id];
			IntVector2D gridPosition = activityParameters.TargetPosition;
			// The move feedback uses the agent id and target position returned by the locomotion
			// system rather than the requested values.
			LocomotionSystemFeedback locomotionFeedback = locomotionSystem.MoveAgentTo(agent.Id, gridPosition);
			effectFeedbackBuilder.AddLogicEffectFeedback(agent.Id, new AgentMoveEffectFeedback(locomotionFeedback.AgentId, locomotionFeedback.TargetPosition));
			effectFeedbackBuilder.MergeTimeslice(locomotionFeedback.ConsumedTriggerFeedback);
		}
	}
}
#pragma warning restore 1591
