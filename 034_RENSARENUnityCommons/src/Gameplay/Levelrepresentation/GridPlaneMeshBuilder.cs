/*
 * Builds the flat grid meshes for one debug view. The constructor picks a cell mesh builder that
 * matches the view type, and every builder writes into one shared MeshGenerator. The required call
 * order is AddCells, which starts building and feeds each cell in turn, then CreateMeshes, which
 * reads the result from the generator, then Dispose. Dispose releases the chosen builder.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public sealed class GridPlaneMeshBuilder : IDisposable
    {
        #region Constants

        public const float CELL_SIDE_LENGTH = 1.0f;

        private const float GREEN_OFFSET_X = 0.0f;
        private const float YELLOW_OFFSET_X = 0.5f;
        private const float RED_OFFSET_X = 1.0f;

        private static readonly Vector2 sGreenOffsetVector = new Vector2(GREEN_OFFSET_X, 0f);
        private static readonly Vector2 sYellowOffsetVector = new Vector2(YELLOW_OFFSET_X, 0f);
        private static readonly Vector2 sRedOffsetVector = new Vector2(RED_OFFSET_X, 0f);

        #endregion

        #region Private Fields

        private readonly ICellMeshBuilder mBuilder;
        /// <summary>
        /// Field initializers run before the constructor body, so the generator already exists when
        /// the switch passes it to a builder. The small upward offset and the "GridMesh" name are
        /// passed to every mesh it creates.
        /// </summary>
        private readonly MeshGenerator mMeshGenerator = new MeshGenerator(new Vector3(0f, 0.01f, 0f), "GridMesh");

        #endregion

        #region IDisposable

        private bool mIsDisposed;

        #endregion

        #region Public Methods

        #region Constructor

        public GridPlaneMeshBuilder(GridViewType gridViewType)
        {
            switch (gridViewType)
            {
            case GridViewType.Concealed:
                // Each link-based view chooses which link height to draw; NotWalkable and
                // CutCornerNotAllowed both use the link's general Height.
                mBuilder = CreateCellAndLinkMeshBuilder(link => link.ConcealmentHeight);
                break;
            case GridViewType.InCover:
                mBuilder = CreateCellAndLinkMeshBuilder(link => link.CoverHeight);
                break;
            case GridViewType.NotWalkable:
                mBuilder = CreateCellAndLinkMeshBuilder(link => link.Height);
                break;
            case GridViewType.BlockingLineOfSight:
                // Line of sight draws from the cell's LineOfSightData rather than from link
                // heights.
                mBuilder = new LineOfSightDataCellMeshBuilder(mMeshGenerator);
                break;
            case GridViewType.CutCornerNotAllowed:
                mBuilder = CreateCellAndLinkMeshBuilder(link => link.Height);
                break;
            case GridViewType.MissingLinkHeightInformation:
                // Both cell-level diagnostic views draw links at the cell's own height.
                mBuilder = new CellAndLinkAtCellHeightMeshBuilder(mMeshGenerator);
                break;
            case GridViewType.IncoherentWalkabilityCollider:
                mBuilder = new CellAndLinkAtCellHeightMeshBuilder(mMeshGenerator);
                break;
            default:
                // View types without a case fall back to a builder that takes no height function
                // and no generator.
                mBuilder = new NullCellMeshBuilder();
                break;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // A second Dispose does nothing, so nested using blocks or repeated calls are
            // harmless.
            if (mIsDisposed)
            {
                return;
            }

            if (mBuilder != null)
            {
                // Only the chosen builder is disposed; the shared generator is not disposed here.
                mBuilder.Dispose();
            }

            mIsDisposed = true;
        }

        #endregion

        #endregion

        #region Private Methods

        private ICellMeshBuilder CreateCellAndLinkMeshBuilder(Func<LinkViewModel, float> getHeight)
        {
            return new CellAndLinkMeshBuilder(getHeight, mMeshGenerator);
        }

        #endregion

        #region Interface

        public void AddCells(CellViewModel[] cells)
        {
            // StartBuilding runs once per AddCells call, before any cell is added.
            mBuilder.StartBuilding();

            foreach (CellViewModel cell in cells)
            {
                mBuilder.AddCell(cell);
            }
        }

        public Mesh[] CreateMeshes()
        {
           // The generator holds what every AddCell call produced; the builder itself is not asked
           // for meshes.
           return mMeshGenerator.CreateMeshes();
        }

        #endregion
    }
}
