/*
 * Reports whether the activity's source and target belong to the same team by comparing the TeamID
 * of each one's TeamComponent.
 */
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsAllyCondition : ACondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var entitySystem = context.GameworldInstance.EntitySystem;
            // Source and target must be set; a null one throws here.
            var sourceTeamId = entitySystem.GetComponent<TeamComponent>((int)context.Source.Id).TeamID;
            // Ids are cast to int because the entity system looks up components by int.
            var targetTeamId = entitySystem.GetComponent<TeamComponent>((int)context.Target.Id).TeamID;
            // Equal team ids count as allies, so a source targeting itself also passes.
            return sourceTeamId == targetTeamId;
        }

        /// <summary>
        /// Same id value as TargetIsCoreCondition.
        /// </summary>
        public TargetIsAllyCondition()
            : base(0xE0000)
        {
        }
    }
}
