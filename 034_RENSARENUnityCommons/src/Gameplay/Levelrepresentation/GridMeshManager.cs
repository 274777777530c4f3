/*
 * Builds the grid-plane and path-indicator meshes for a grid view model in a chosen debug view,
 * keeps the latest results and notifies listeners. GenerateMeshes runs both builders over the same
 * cells, stores the meshes, disposes the builders and then raises OnMeshGenerated.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public sealed class GridMeshManager
    {
        #region Public Properties

        /// <summary>
        /// Nothing in this class reads it.
        /// </summary>
        public const float CellSideLength = 1.0f;

        public Mesh[] GridMeshes
        {
            get;
            private set;
        }

        public Mesh[] PathIndicatorsMeshes
        {
            get;
            private set;
        }

        #endregion

        #region OnMeshGenerated Event Management Fields

        private EventHandler mOnMeshGeneratedDelegate;

        /// <summary>
        /// Raised after the meshes have been generated.
        /// </summary>
        public event EventHandler OnMeshGenerated
        {
            // Synchronized locks this instance, so adding and removing handlers from different
            // threads do not interleave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnMeshGeneratedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnMeshGeneratedDelegate -= value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Generates the runtime meshes of the cell view model.
        /// </summary>
        /// <param name="gridViewModel"></param>
        /// <param name="gridViewType"></param>
        public void GenerateMeshes(GridViewModel gridViewModel, GridViewType gridViewType)
        {
            // Without cells there is nothing to build.
            if (gridViewModel.Cells == null)
            {
                // The early return keeps the previous meshes and raises no event.
                return;
            }

            // The using blocks dispose both builders once their meshes are created, even if a step
            // throws.
            using (var gridPlaneMeshBuilder = new GridPlaneMeshBuilder(gridViewType))
            using (var pathIndicatorMeshBuilder = new PathIndicatorMeshBuilder(gridViewType))
            {
                gridPlaneMeshBuilder.AddCells(gridViewModel.Cells);
                pathIndicatorMeshBuilder.AddCells(gridViewModel.Cells);

                GridMeshes = gridPlaneMeshBuilder.CreateMeshes();
                PathIndicatorsMeshes = pathIndicatorMeshBuilder.CreateMeshes();
            }

            // Raised only after both mesh arrays are assigned, so handlers can read either
            // property.
            InvokeOnMeshGenerated(EventArgs.Empty);
        }

        #endregion

        #region Private Methods

        private void InvokeOnMeshGenerated(EventArgs args)
        {
            if (mOnMeshGeneratedDelegate != null)
            {
                mOnMeshGeneratedDelegate.Invoke(this, args);
            }
        }

        #endregion

    }

}
