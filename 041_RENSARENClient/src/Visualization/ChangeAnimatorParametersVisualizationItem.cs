/*
 * Visualization step that applies animator parameter changes to an entity's visual agent. The
 * constructor hands the base class a lambda that calls ApplyChanges on the agent's animator
 * controller, and it keeps the same changes only for ToString.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Items;

namespace RENSAREN.Client.Visualization
{
    public class ChangeAnimatorParametersVisualizationItem : VisualEntityActionVisualizationItem<IVisualEntity>
    {
        private readonly IEnumerable<IAnimatorChange> mChanges;

        public ChangeAnimatorParametersVisualizationItem(
            IVisualEntityRegistry registry,
            Entity entity,
            IEnumerable<IAnimatorChange> changes)
            : base(
                registry,
                entity,
                visualAgent => visualAgent.CharacterController.AnimatorController.ApplyChanges(changes))
        {
            mChanges = changes;
        }

        public override string ToString()
        {
            // For two changes whose ToString values are a and b, this gives
            // ChangeAnimatorParametersVisualizationItem(a,b). A lazy sequence is enumerated again
            // here.
            return nameof(ChangeAnimatorParametersVisualizationItem) + "(" + string.Join(",",mChanges.Select(c => c.ToString()).ToArray()) + ")";
        }
    }
}
