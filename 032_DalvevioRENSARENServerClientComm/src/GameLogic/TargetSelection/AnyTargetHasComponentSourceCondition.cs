using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    /// <summary>
    /// Condition that checks that any entity in the target area has a certain component
    /// </summary>
    /// <typeparam name="T">Type of component</typeparam>
    public class AnyTargetHasComponentSourceCondition<T> : ASourceCondition where T: class,  IComponent
    {
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            // False when no targets have been gathered yet, so this must run after target
            // selection.
            return activityParameters.TargetWorkspaces.Any((KeyValuePair<Entity, EntityCalculationWorkspace> targetEntityPair) => targetEntityPair.Key.HasComponent<T>());
        }
    }
}
