/*
 * Sets the configured visibility tiles on an entity that carries a TileVisibilityComponent and
 * then refreshes detection. For such an entity it returns a Set result with the Tiles list,
 * followed by a detection update. Any other entity gets null instead of a result list.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TileVisbilityModificationCalculation : ASharedEntityCalculation
    {
        #region Instance Properties

        /// <summary>
        /// Starts empty, so an instance with no configured tiles issues a Set with an empty list.
        /// </summary>
        public List<VisibilityTile> Tiles { get; set; } = new List<VisibilityTile>();

        #endregion

        #region Construction

        [UsedImplicitly]
        public TileVisbilityModificationCalculation()
        {
        }

        #endregion

        #region Instance Methods

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            TileVisibilityComponent tileVisibilityComponent;
            if (entity.TryGetComponent(out tileVisibilityComponent))
            {

                // The Set result comes before the detection update, so when results are applied in
                // order, detection is recomputed on the new tiles.
                return new List<ICalculationResult>
                {
                    new TileVisbilityModificationCalculationResult(entity, Tiles, TileVisbilityModificationCalculationResult.TileVisibilityOperation.Set),
                    new DetectionSystemUpdateCalculationResult(entity)
                };
            }

            // Null rather than an empty list is returned when the entity has no
            // TileVisibilityComponent.
            return null;
        }

        #endregion
    }
}
