/*
 * Applies an effect to every agent recorded in an area-of-effect simulation result. For each agent
 * it builds new activity parameters that keep the source, workspace, feedback builder, world and
 * activity id of the incoming parameters. Only the target and the target's core are replaced.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
	public class AreaOfEffectEvaluator : IAreaOfEffectEvaluator
	{
		/// <summary>
		/// Used both to resolve agent ids to agents and to fetch their composites.
		/// </summary>
		private readonly IEntitySystem mEntitySystem;

		public AreaOfEffectEvaluator(IEntitySystem entitySystem)
		{
			mEntitySystem = entitySystem;
		}

		/// <summary>
		/// Iterates the distance buckets in dictionary order. Within each bucket it handles agents
		/// in stored order, applying the effect and then recording AoE feedback for each one.
		/// </summary>
		public void ApplyEffectToSimulatedArea(AreaOfEffectSimulationResult simluationResults, IEffect<ActivityParameters> effectToApply, ActivityParameters activityParameters)
		{
			foreach (var pair in simluationResults.AffectedAgentsPerIteration)
			{
				var affectedAgents = pair.Value;
				foreach (var agentId in affectedAgents)
				{
					var target = mEntitySystem.GetComponent<Dalvevio.GameLogic.Framework.IIdentifiableComposite>(mEntitySystem[agentId]);
					// Looks up the core that belongs to the hit agent, so that effects can refer
					// to the target's side rather than the source's.
					var targetAgent = activityParameters.GameworldInstance.CoreAgentPowersController.GetCoreForAgentId(agentId);
					var targetCore = mEntitySystem.GetComponent<Dalvevio.GameLogic.Framework.IIdentifiableComposite>(targetAgent);

					// Every field except the target and target core is copied from the incoming
					// parameters. The shared feedback builder therefore collects the results for
					// all targets.
					var newEffectActivityParameters = new ActivityParametersBuilder()
						.WithTarget(target)
						.WithTargetCore(targetCore)
						.WithSourceCore(activityParameters.SourceCore)
						.WithWorkspace(activityParameters.Workspace)
						.WithEffectFeedbackBuilder(activityParameters.EffectFeedbackBuilder)
						.WithSource(activityParameters.Source)
						.WithGameworldInstance(activityParameters.GameworldInstance)
						.WithActivityId(activityParameters.ActivityId)
						.Build();

					effectToApply.ApplyTo(newEffectActivityParameters);

					// Added after ApplyTo, so feedback is recorded only once the effect call has
					// returned without throwing.
					activityParameters.EffectFeedbackBuilder.AddLogicEffectFeedback(agentId, new AoEEffectFeedback(agentId));
				}
			}
		}
	}
}
