/*
 * Carries an entity and two text references from the tag calculation and turns them into a
 * visualization item that adds or adjusts the tag on that entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AddOrAdjustVisualEntityTagResult: ACalculationResult
    {

        private string mReference;

        private string mSmallReference;

        public AddOrAdjustVisualEntityTagResult(Entity entity, string reference, string smallReference) : base(entity)
        {
            mSmallReference = smallReference;
            mReference = reference;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Target comes from the base class; both references are passed on unchanged, full
            // reference first, then the small one.
            return visualizationItemFactory.AddOrAdjustVisualEntityTag(Target, mReference, mSmallReference);
        }
    }
}
