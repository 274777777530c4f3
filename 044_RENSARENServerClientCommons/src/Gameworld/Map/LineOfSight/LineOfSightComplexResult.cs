/*
 * Holds the outcome of walking one line cell by cell. CheckPoint is called for each position in
 * walk order and returns whether the walk should go on. CoverType keeps the highest cover seen so
 * far, and agents met along the way are collected. An agent or a full-cover tile effect on any
 * cell except the first checked one and the target forces FullCover and stops the walk. Result
 * returns this object itself, and mSkippedFirst and CoverType are never reset, so each instance
 * serves exactly one line.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class LineOfSightComplexResult : ILineOfSightComplexResult, ILineOfSightResult, ILineOfSightResultCalculation
    {
        private readonly List<Agent> mAgentsInLineOfSight = new List<Agent>();
        private readonly IntVector2D mTarget;
        private readonly IRuntimeGrid mGrid;
        /// <summary>
        /// This stays false until the first on-grid cell is checked, which exempts that cell from
        /// agent and tile-effect blocking.
        /// </summary>
        private bool mSkippedFirst;

        public LineOfSightComplexResult(IntVector2D target, IRuntimeGrid grid)
        {
            mTarget = target;
            mGrid = grid;
            mAgentsInLineOfSight = new List<Agent>();
        }

        public CellCoverType CoverType { get; private set; }

        public IEnumerable<Agent> AgentsInLineOfSight
        {
            get { return mAgentsInLineOfSight; }
        }

        public bool CheckPoint(IntVector2D currentPosition)
        {
            // Leaving the grid stops the walk without changing cover or using up the first-cell
            // exemption.
            if (!mGrid.IsPositionOnGrid(currentPosition))
                return false;

            var gridCell = mGrid[currentPosition];

            if (mSkippedFirst)
            {
                if (IsAgentBlocking(currentPosition, gridCell)
                    || IsTileEffectBlocking(currentPosition, gridCell))
                    return false;
            }

            mSkippedFirst = true;
            // Cover only ever rises, so HalfCover followed by NoCover stays HalfCover.
            if (gridCell.CoverType > CoverType)
                CoverType = gridCell.CoverType;

            // Full cover from the cell itself stops the walk even on the first cell or the target.
            if (CoverType == CellCoverType.FullCover)
                return false;

            // Reaching the target ends the walk, since there is nothing past it to evaluate.
            return currentPosition != mTarget;
        }

        private bool IsAgentBlocking(IntVector2D currentPosition, IRuntimeGridCell gridCell)
        {
            var agent = gridCell.Entity as Agent;
            // Agents are recorded before the target test, so an agent standing on the target is
            // listed but does not block.
            if (agent != null)
                mAgentsInLineOfSight.Add(agent);
            if (agent != null && currentPosition != mTarget)
            {
                CoverType = CellCoverType.FullCover;
                return true;
            }

            return false;
        }

        private bool IsTileEffectBlocking(IntVector2D currentPosition, IRuntimeGridCell gridCell)
        {
            // A tile effect flagged FullCover blocks like an agent, but not on the target cell
            // itself.
            if (gridCell.HasAnyTileStatusEffectMatchingAny(TileStatusEffectProperties.FullCover)
                && currentPosition != mTarget)
            {
                CoverType = CellCoverType.FullCover;
                return true;
            }

            return false;
        }

        public ILineOfSightResult Result
        {
            get { return this; }
        }
    }
}
