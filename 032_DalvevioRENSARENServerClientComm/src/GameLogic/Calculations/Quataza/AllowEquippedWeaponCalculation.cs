/*
 * Carries a fixed allow flag to the visual side. For each entity the calculation produces a result
 * that keeps the flag and hands it, with the target, to the visualization factory when an item is
 * built.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AllowEquippedWeaponCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Copied unchanged into every result; neither the entity nor the context influences it.
        /// </summary>
        public bool Allow { get; set; }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new AllowEquippedWeaponCalculationResult(entity, Allow);
        }
    }

    public class AllowEquippedWeaponCalculationResult : ACalculationResult
    {
        private readonly bool mAllow;
        public AllowEquippedWeaponCalculationResult(Entity entity, bool allow) : base(entity)
        {
            mAllow = allow;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateAllowEquippedWeaponVisualization(Target, mAllow);
        }
    }
}
