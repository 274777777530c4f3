/*
 * Source condition that passes when the faction system's relationship from the source to the
 * target entity equals the configured Relationship.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
    public class TargetFactionRelationshipCondition : ASourceCondition
    {
        public FactionRelationship Relationship { get; set; }

        [UsedImplicitly]
        public TargetFactionRelationshipCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var target = context.EntityForTargetSelection;
            // With no target entity there is no relationship to compare, so the condition fails.
            if (target == null) return false;

            // The source is passed first and the target second.
            return context.GameworldInstance.MetaSystemsContext.FactionSystem.GetRelationship(context.Source,
                target) == Relationship;
        }
    }
}
