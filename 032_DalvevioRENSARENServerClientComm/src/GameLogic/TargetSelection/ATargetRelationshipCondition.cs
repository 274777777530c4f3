/*
 * Base for entity conditions that test the team relationship from source to target. Subclasses
 * only decide which relationship passes. IsFulfilledBy looks up the relationship between the two
 * team ids in the environment entity's TeamInfoComponent.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public abstract class ATargetRelationshipCondition : AnEntityCondition
	{
		protected abstract bool VerifyRelationship(Relationship relationship);

		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			// If either the source or the target lacks a TeamComponent, the condition fails and
			// VerifyRelationship is never called.
			if (context.Source.TryGetComponent(out TeamComponent sourceTeamComponent) &&
			    context.Target.TryGetComponent(out TeamComponent targetTeamComponent))
			{
				TeamInfoComponent teamInfoComponent = context.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
				Relationship relationship = teamInfoComponent.GetRelationship(sourceTeamComponent.Team.ID, targetTeamComponent.Team.ID);
				return VerifyRelationship(relationship);
			}
			return false;
		}
	}
}
