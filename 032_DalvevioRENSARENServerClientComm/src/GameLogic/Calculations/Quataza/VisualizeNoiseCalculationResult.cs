/*
 * Produces a result that shows noise: it stores a grid position and a prefab name and, when
 * visualized, has the factory build a noise item from them. The target entity goes to the base
 * class but is not passed to the factory.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class VisualizeNoiseCalculationResult : ACalculationResult
    {
        private IntVector2D mPosition;
        private string mPrefab;

        public VisualizeNoiseCalculationResult(Entity target, IntVector2D position, string prefab) : base(target)
        {
            mPosition = position;
            mPrefab = prefab;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateNoiseVisualizationItem(mPrefab, mPosition);
        }
    }

}
