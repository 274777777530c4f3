/*
 * Runs one wrapped effect for each agent listed in the workspace's MultitargetCalculationResult.
 * Each time it retargets a copy of the activity parameters at that agent and the agent's grid
 * position. The wrapped effect starts as a NullEffect and is exposed to serialization through
 * AdditionalMembers.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.GameLogic.Calculations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class MultitargetEffect : AnEffect
	{
		public MultitargetEffect()
			: base(917504ul)
		{
			// Starts with a NullEffect so ApplyTo can call InnerEffect without a null check when
			// none was configured.
			InnerEffect = new NullEffect<ActivityParameters>();
		}

		private IEffect<ActivityParameters> innerEffect;

		public IEffect<ActivityParameters> InnerEffect
		{
			get => innerEffect;
			set => innerEffect = value;
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				yield return SerializableMemberUtility.CreateForProperty(this, "InnerEffect");
			}
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			// The workspace must hold this result component; an empty AffectedAgentIds list makes
			// the effect do nothing.
			MultitargetCalculationResult multitargetResult = activityParameters.Workspace.SingleComponent<MultitargetCalculationResult>();

			foreach (int agentId in multitargetResult.AffectedAgentIds)
			{
				IEntitySystem entitySystem = activityParameters.GameworldInstance.EntitySystem;
				Dalvevio.GameLogic.Framework.IIdentifiableComposite agent = entitySystem.GetComponent<Dalvevio.GameLogic.Framework.IIdentifiableComposite>(entitySystem[agentId]);
				APositionComponent positionComponent = entitySystem.GetComponent<APositionComponent>(entitySystem[agentId]);

				// Copies the incoming parameters and swaps in this agent as the target and its
				// grid position as the target position, so the inner effect sees one agent at a
				// time.
				ActivityParameters targetedParameters = new ActivityParametersBuilder(activityParameters).WithTarget(agent).WithTargetPosition(positionComponent.GridPosition).Build();

				InnerEffect.ApplyTo(targetedParameters);
			}
		}
	}
}
#pragma warning restore 1591
