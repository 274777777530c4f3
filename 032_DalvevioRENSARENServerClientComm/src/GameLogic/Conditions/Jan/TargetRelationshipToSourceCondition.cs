/*
 * Passes when the relationship from the source's team to the target's team, as recorded by the
 * environment entity's TeamInfoComponent, has the configured Relationship's id. If either side
 * lacks a TeamComponent, the condition fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetRelationshipToSourceCondition : ASourceCondition
    {
        public Gameworld.Relationship Relationship { get; set; }

        [UsedImplicitly]
        public TargetRelationshipToSourceCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            if (context.EntityForTargetSelection == null)
            {
                return false;
            }

            var _ = context.EntitySystem;

            // The relationship is looked up with the source team first and the target team second,
            // and only ids are compared, not the Relationship objects.
            return context.Source.TryGetComponent(out TeamComponent sourceTeamComponent) && context.EntityForTargetSelection.TryGetComponent(out TeamComponent targetTeamComponent) &&
                        context.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>().GetRelationship(sourceTeamComponent.Team.ID, targetTeamComponent.Team.ID).Id == Relationship.Id;
        }
    }
}
