/*
 * Condition that passes when source and target belong to different teams. Each entity's TeamID is
 * read from its TeamComponent in the gameworld's entity system.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsEnemyCondition : ACondition
    {
        public TargetIsEnemyCondition()
            : base(917504L)
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var entitySystem = context.GameworldInstance.EntitySystem;

            // Entity ids are cast to int for the component lookup. TeamID is read from both
            // components, so both entities are expected to carry a TeamComponent.
            int sourceTeamID = entitySystem.GetComponent<TeamComponent>((int)context.Source.Id).TeamID;
            int targetTeamID = entitySystem.GetComponent<TeamComponent>((int)context.Target.Id).TeamID;

            //don't attack same team
            return sourceTeamID != targetTeamID;
        }
    }
}
