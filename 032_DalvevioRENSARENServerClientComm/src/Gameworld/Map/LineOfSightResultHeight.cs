/*
 * Adds height to a line-of-sight result. The sight line is a straight 3D segment from a source
 * point to a target point, built from entity heights and cell ground heights. IsLinkSatisfied
 * works out the segment's height at each link and stores it. IsCellHeightSatisfied then checks,
 * cell by cell, that the segment's rise or fall between those heights crosses no blocking border
 * in the cell's data. Because the cell check reads heights stored by the link check, both rely on
 * the base IsSatisfied loop calling them in order, once per link.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class LineOfSightResultHeight : LineOfSightResult
    {
        /// <summary>
        /// Filled by IsLinkSatisfied, one entry per link. A second Add for the same link throws,
        /// which the cached IsSatisfied prevents.
        /// </summary>
        private readonly Dictionary<IRuntimeGridLink, float> mCalculatedLinkHeights;

        private readonly Vector3D mSource;
        private readonly Vector3D mTarget;

        public LineOfSightResultHeight(IRuntimeGrid grid, LosEntity startEntity, LosEntity endEntity,
            List<IRuntimeGridLink> links, SideStepResult sideStep) : base(startEntity, endEntity, links, sideStep)
        {
            // Sized to the link count up front. It is created before the early return, so it
            // always exists.
            mCalculatedLinkHeights = new Dictionary<IRuntimeGridLink, float>(links != null ? links.Count : 0);

            // With an invalid start the source and target points are left at their defaults.
            if (startEntity.Position == IntVector2D.InvalidVector)
            {
                return;
            }

            mSource = LosWorldPosition.PositionToVector3D(startEntity.Height, startEntity.Position, grid);
            mTarget = LosWorldPosition.PositionToVector3D(endEntity.Height, endEntity.Position, grid);
            // For a side step, the source is rebuilt with the ground height of the original cell,
            // so the eye height comes from the cell the viewer stands in, not the side-step cell.
            if (sideStep != null)
            {
                var originalHeight = grid[sideStep.OriginalPosition].Height;
                EntityHeight height = startEntity.Height;
                mSource = LosWorldPosition.PositionToVector3D(height, startEntity.Position, originalHeight, grid);
            }
        }


        [global::RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
        public override LineOfSightResultHeight.DebugInfo CreateDebugWorldLinks(ref List<LosWorldPosition> positions)
        {
            var debugInfo = new DebugInfo();
            debugInfo.Success = true;
            if (Links != null)
            {
                for (var i = 0; i < Links.Count; i++)
                {
                    IRuntimeGridLink link = Links[i];

                    bool isLast = link.Equals(Links.Last());

                    var losWorldPosition = new LosWorldPosition(link, mStartEntity.Position.ToVector2D(), mEndEntity.Position.ToVector2D(), mSource, mTarget, isLast);
                    // Once Success is false the checks stop, so LosBreakingPosition stays at the
                    // first failing link.
                    if (debugInfo.Success)
                    {
                        debugInfo.Success &= losWorldPosition.IsSatisfied();
                        debugInfo.Success &= IsCellHeightSatisfied(i);
                        if (!debugInfo.Success)
                        {
                            debugInfo.LosBreakingPosition = losWorldPosition.LinkVector;
                        }
                    }
                    positions.Add(losWorldPosition);
                }
            }
            return debugInfo;
        }



        /// <summary>
        /// Passes when the segment's height going from preHeight to postHeight crosses no border
        /// that IsLoSBlocking accepts.
        /// </summary>
        private bool TestCell(IRuntimeGridCell cell, float preHeight, float postHeight)
        {
            return !cell.GameGridCell.LineOfSightHeightData.CrossesAnyBorder(preHeight, postHeight, IsLoSBlocking);
        }

        private bool IsLoSBlocking(CellLoSBlockingType type)
        {
            return type == CellLoSBlockingType.IsBlocking;
        }

        /// <summary>
        /// Each index covers the cell before its link; the last index also covers the target cell.
        /// Example with three links: i=0 tests FromCell from source height to height 0, i=1 tests
        /// cell 0 from height 0 to height 1, and i=2 tests cell 1 from height 1 to height 2 and
        /// then cell 2 from height 2 to target height.
        /// </summary>
        protected override bool IsCellHeightSatisfied(int i)
        {
            bool result = true;
            if (Links == null)
            {
                return result;
            }

            if (i == 0)
            {
                result &= TestCell(Links[i].FromCell, mSource.Y, mCalculatedLinkHeights[Links[i]]);
            }
            else
            {
                // For a later last link the target cell is checked below as well.
                result &= TestCell(Links[i - 1].Cell, mCalculatedLinkHeights[Links[i - 1]], mCalculatedLinkHeights[Links[i]]
                    );
            }

            if (i == Links.Count - 1)
            {
                result &= TestCell(Links[i].Cell, mCalculatedLinkHeights[Links[i]], mTarget.Y);
            }

            return result;
        }

        /// <summary>
        /// Works out where the source-to-target segment passes this link, stores that height for
        /// the cell checks, and reports whether the link allows it.
        /// </summary>
        protected override bool IsLinkSatisfied(IRuntimeGridLink link)
        {
            var worldPosition = new LosWorldPosition(
                link, mStartEntity.Position.ToVector2D(), mEndEntity.Position.ToVector2D(), mSource, mTarget);

            mCalculatedLinkHeights.Add(link, worldPosition.Height);
            return worldPosition.IsSatisfied();
        }


        [global::RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
        public class DebugInfo
        {
            public bool Success;
            /// <summary>
            /// Stays InvalidVector when no link or cell check fails.
            /// </summary>
            public Vector3D LosBreakingPosition = Vector3D.InvalidVector;
        }
    }
}
