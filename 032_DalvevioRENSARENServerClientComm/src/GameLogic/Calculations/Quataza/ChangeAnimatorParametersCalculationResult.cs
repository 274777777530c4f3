/*
 * Carries a set of animator changes for an entity to the visual side; CreateVisualizationItem
 * passes the target and the changes to the factory unchanged.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeAnimatorParametersCalculationResult : ACalculationResult
    {
        private readonly IEnumerable<IAnimatorChange> mChanges;

        /// <summary>
        /// Keeps the sequence reference as given, so a lazy enumerable is evaluated only when the
        /// factory enumerates it.
        /// </summary>
        public ChangeAnimatorParametersCalculationResult(Entity entity, IEnumerable<IAnimatorChange> changes): base(entity)
        {
            this.mChanges = changes;
        }

        /// <summary>
        /// Lets callers list changes inline; the cast selects the IEnumerable overload so this
        /// constructor does not call itself.
        /// </summary>
        public ChangeAnimatorParametersCalculationResult(Entity entity, params IAnimatorChange[] changes): this(entity, (IEnumerable<IAnimatorChange>)changes)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateChangeAnimatorParametersVisualization(this.Target, this.mChanges);
        }
    }
}
