/*
 * A height-aware variant of the line-of-sight evaluator that keeps the base search but makes each
 * traced line produce a LineOfSightResultHeight. That result checks the 3D line against link and
 * cell height data, not just whether links carry any blocking data. Two static helpers report
 * whether a link blocks at a given entity's head height above the link's source cell.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class LineOfSightEvaluatorHeight : LineOfSightEvaluator
    {
        public LineOfSightEvaluatorHeight(IBresenham bresenham, ISideStepEvaluator sideStepEvaluator, IRuntimeGrid grid,
                                          IConeEvaluator coneEvaluator) : base(bresenham, sideStepEvaluator, grid, coneEvaluator)
        {
        }

        /// <summary>
        /// A null link never blocks; otherwise the link's FromCell supplies the ground height.
        /// </summary>
        public static bool IsBlockingHead(IRuntimeGridLink link, EntityHeight entityHeight)
        {
            if (link == null)
            {
                return false;
            }

            return IsBlockingHead(link.FromCell, link, entityHeight);
        }

        /// <summary>
        /// Head height is the cell's ground height plus the entity height. The link only blocks
        /// when its height data returns IsBlocking at that height, with IsNotBlocking as the
        /// fallback argument.
        /// </summary>
        public static bool IsBlockingHead(IRuntimeGridCell cell, IRuntimeGridLink link, EntityHeight entityHeight)
        {
            var height = cell.Height + entityHeight;

            return link.LineOfSightHeightData.Evaluate(height, CellLoSBlockingType.IsNotBlocking) ==
                   CellLoSBlockingType.IsBlocking;
        }

        /// <summary>
        /// Passes the grid along so the result can turn positions into 3D points using the cells'
        /// ground heights.
        /// </summary>
        public override ILineOfSightResult CreateResult(LosEntity startEntity, LosEntity endEntity,
            List<IRuntimeGridLink> links, SideStepResult sideStep)
        {
            return new LineOfSightResultHeight(mGrid, startEntity, endEntity, links, sideStep);
        }
    }
}
