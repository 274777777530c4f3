/*
 * Restores an entity's tile visibility and refreshes detection. The multi-result path acts only on
 * entities that carry a TileVisibilityComponent, returning a restore result followed by a
 * detection update, and returns null for any other entity. The single-result override always
 * returns only the restore result, with neither the component check nor the detection update.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RestoreTileVisbilityCalculation : ASharedEntityCalculation
    {
        public RestoreTileVisbilityCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            TileVisibilityComponent tileVisibilityComponent;
            if (entity.TryGetComponent(out tileVisibilityComponent))
            {
                // The restore is listed before the detection update, so when results are applied
                // in list order, detection is recomputed on the restored visibility.
                return new List<ICalculationResult>
                {
                    new TileVisbilityModificationCalculationResult(entity, null, TileVisbilityModificationCalculationResult.TileVisibilityOperation.Restore),
                    new DetectionSystemUpdateCalculationResult(entity)
                };
            }

            // Null, not an empty list, is returned when the entity lacks the component.
            return null;
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Restore takes no tile list, so null is passed for the tiles.
            return new TileVisbilityModificationCalculationResult(entity, null, TileVisbilityModificationCalculationResult.TileVisibilityOperation.Restore);
        }
    }
}
