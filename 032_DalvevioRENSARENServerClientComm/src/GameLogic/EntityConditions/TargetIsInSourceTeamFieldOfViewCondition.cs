/*
 * Passes when the target appears in the visible agents of a field-of-view component held by a
 * member of the source's team. When the source has no team, the source's own field of view is
 * checked instead.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsInSourceTeamFieldOfViewCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetIsInSourceTeamFieldOfViewCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.Source.TryGetComponent(out TeamComponent teamComponent))
            {
                foreach (var member in teamComponent.Team.Members)
                {
                    if (IsInFieldOfView(member, context.Target)) return true;
                }

                // With a team, the source's own view is not checked separately; only the listed
                // members count.
                return false;
            }

            // This fallback is used only for sources without a team component.
            if (
                IsInFieldOfView(context.Source, context.Target)
            ) {
                return true;
            }

            return false;
        }

        private static bool IsInFieldOfView(Entity member, Entity target)
        {
            // An entity without a field-of-view component sees no one.
            return member.TryGetComponent(out FieldOfViewComponent fieldOfViewComponent)
                   && fieldOfViewComponent.VisibleAgents.Contains(target);
        }
    }
}
