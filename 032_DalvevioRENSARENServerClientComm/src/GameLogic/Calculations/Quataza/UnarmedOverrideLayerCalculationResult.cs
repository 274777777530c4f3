/*
 * Carries an animator layer operation for the unarmed override layer from the calculation to a
 * result and on to visualization. The calculation wraps the entity and its Operation in
 * UnarmedOverrideLayerCalculationResult. That result's only override builds a visualization item
 * through the factory from the target and the operation.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeUnarmedOverrideLayerCalculation : ASharedEntityCalculation
    {
        public AnimatorLayerOperation Operation { get; set; }

        [UsedImplicitly]
        public ChangeUnarmedOverrideLayerCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new UnarmedOverrideLayerCalculationResult(entity, Operation);
        }
    }

    public class UnarmedOverrideLayerCalculationResult : ACalculationResult
    {
        readonly AnimatorLayerOperation mOperation;

        public UnarmedOverrideLayerCalculationResult(Entity target, AnimatorLayerOperation operation) : base(target)
        {
            mOperation = operation;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The target and the stored operation are passed to the factory unchanged, and
            // whatever item it returns is handed back.
            return visualizationItemFactory.CreateUnarmedOverrideLayerVisualization(Target, mOperation);
        }
    }
}
