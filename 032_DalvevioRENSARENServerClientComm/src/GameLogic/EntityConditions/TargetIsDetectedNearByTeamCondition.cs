/*
 * Passes when any member of the source's team that has a detection component lists the target
 * among its nearby visible agents. Unlike the single-source variant, it records no failure detail
 * and leaves the workspace's line-of-sight flag untouched.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsDetectedNearByTeamCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetIsDetectedNearByTeamCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (
                context.Source.TryGetComponent(out TeamComponent teamComponent)
            ) {

                foreach (var entity in teamComponent.Team.Members.Where(a => a.HasComponent<DetectionComponent>()))
                {
                    if (
                        entity.GetComponent<DetectionComponent>().VisibleAgentsNear.Contains(context.Target)
                    ) {
                        return true;
                    }
                }

                return false;
            }

            // A source without a team component fails, even if its own detection would see the
            // target.
            return false;
        }
    }
}
