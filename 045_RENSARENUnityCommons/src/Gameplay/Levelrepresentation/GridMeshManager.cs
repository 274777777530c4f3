/*
 * Builds two meshes from an EditableGrid. GridMesh holds one slightly shrunken square per cell,
 * with a UV offset chosen by CellColorSelector. PathIndicatorsMesh holds a small triangle for each
 * locked direction of every open cell. The cell and indicator templates are rebuilt on each call,
 * stamped at every cell position through two MeshGenerator instances, and destroyed afterwards.
 * Each call assigns new Mesh objects to both properties without destroying the previous ones, then
 * raises OnMeshGenerated.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;
using DirectionType = RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation.DirectionType;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public sealed class GridMeshManager
    {
        public Mesh GridMesh { get; private set; }
        public Mesh PathIndicatorsMesh { get; private set; }

        private readonly CellColorSelector mCellColorSelector;

        /// <summary>
        /// The Synchronized accessors lock the instance while the handler is combined or removed.
        /// </summary>
        public event EventHandler OnMeshGenerated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnMeshGeneratedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnMeshGeneratedDelegate -= value; }
        }

        private EventHandler mOnMeshGeneratedDelegate;

        public GridMeshManager(CellColorSelector cellColorSelector)
        {
            mCellColorSelector = cellColorSelector;
        }

        public void GenerateMeshes(EditableGrid grid, GridVisualizationType gridVisualization)
        {
            var itemsMeshGenerator = new MeshGenerator();
            var pathMarkersMeshGenerator = new MeshGenerator();
            Mesh realCellTemplate = GenerateGridCellTemplate(grid);
            Mesh northIndicatorTemplate = GeneratePathIndicatorTemplate(grid);
            // The half-CellLength offset is used for the 0, 90, 180 and 270 degree copies, and the
            // half-CellDiameter offset for the 45-degree steps. Both are scaled by 0.95 and
            // negative, which pushes the triangle out from the cell center before rotation.
            float pathIndicatorDiagonalOffset = -grid.CellLength * 0.5f * 0.95f;
            float pathIndicatorOrthogonalOffset = -grid.CellDiameter * 0.5f * 0.95f;
            Mesh northIndicator = CreateRotatedTemplate(northIndicatorTemplate, 0.0f, pathIndicatorDiagonalOffset);
            Mesh northEastIndicator = CreateRotatedTemplate(northIndicatorTemplate, 45.0f, pathIndicatorOrthogonalOffset);
            Mesh eastIndicator = CreateRotatedTemplate(northIndicatorTemplate, 90.0f, pathIndicatorDiagonalOffset);
            Mesh southEastIndicator = CreateRotatedTemplate(northIndicatorTemplate, 135.0f, pathIndicatorOrthogonalOffset);
            Mesh southIndicator = CreateRotatedTemplate(northIndicatorTemplate, 180.0f, pathIndicatorDiagonalOffset);
            Mesh southWestIndicator = CreateRotatedTemplate(northIndicatorTemplate, 225.0f, pathIndicatorOrthogonalOffset);
            Mesh westIndicator = CreateRotatedTemplate(northIndicatorTemplate, 270.0f, pathIndicatorDiagonalOffset);
            Mesh northWestIndicator = CreateRotatedTemplate(northIndicatorTemplate, 315.0f, pathIndicatorOrthogonalOffset);
            foreach (IEditableGridCell gridCell in grid)
            {
                // Object coordinates are used because the mesh is rendered by the GridComponent's
                // own MeshFilter.
                Vector3 position = grid.MapCellToObjectCoordinates3D(gridCell.Position.X, gridCell.Position.Y);
                // The offset depends on the cell, the current selection and the chosen
                // visualization, so a selection change needs a regenerate to show.
                Vector2 colorOffset = mCellColorSelector.GetColorOffset(gridCell, gridVisualization);

                itemsMeshGenerator.AddMesh(realCellTemplate, position, colorOffset);

                // Raising markers by 0.01 keeps them just above the cell square so the two
                // surfaces do not overlap.
                position.y += 0.01f;

                // Markers are added only for Open cells, one for each of the eight directions
                // whose path is locked.
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.North))
                {
                    pathMarkersMeshGenerator.AddMesh(northIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.NorthEast))
                {
                    pathMarkersMeshGenerator.AddMesh(northEastIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.East))
                {
                    pathMarkersMeshGenerator.AddMesh(eastIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.SouthEast))
                {
                    pathMarkersMeshGenerator.AddMesh(southEastIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.South))
                {
                    pathMarkersMeshGenerator.AddMesh(southIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.SouthWest))
                {
                    pathMarkersMeshGenerator.AddMesh(southWestIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.West))
                {
                    pathMarkersMeshGenerator.AddMesh(westIndicator, position, Vector3.zero);
                }
                if (gridCell.WalkableType == CellWalkableType.Open && gridCell.IsPathLocked(DirectionType.NorthWest))
                {
                    pathMarkersMeshGenerator.AddMesh(northWestIndicator, position, Vector3.zero);
                }
            }

            GridMesh = itemsMeshGenerator.CreateMesh();
            PathIndicatorsMesh = pathMarkersMeshGenerator.CreateMesh();
            // Templates and rotated copies are needed only while building. Unity Mesh objects
            // persist until destroyed, so each one is freed here.
            UnityEngine.Object.DestroyImmediate(realCellTemplate);
            UnityEngine.Object.DestroyImmediate(northIndicatorTemplate);
            UnityEngine.Object.DestroyImmediate(northIndicator);
            UnityEngine.Object.DestroyImmediate(northEastIndicator);
            UnityEngine.Object.DestroyImmediate(eastIndicator);
            UnityEngine.Object.DestroyImmediate(southEastIndicator);
            UnityEngine.Object.DestroyImmediate(southIndicator);
            UnityEngine.Object.DestroyImmediate(southWestIndicator);
            UnityEngine.Object.DestroyImmediate(westIndicator);
            UnityEngine.Object.DestroyImmediate(northWestIndicator);

            InvokeOnMeshGenerated(EventArgs.Empty);
        }

        /// <summary>
        /// Copies the template's arrays into a new Mesh, shifts every vertex along X by offset,
        /// then rotates it about Y by angle. Shifting first turns the offset into a distance from
        /// the cell center in the rotated direction. For example, at angle 90 a point at (-0.475,
        /// 0, 0) ends up at (0, 0, 0.475).
        /// </summary>
        private Mesh CreateRotatedTemplate(Mesh template, float angle, float offset)
        {
            var rotation = Quaternion.Euler(0, angle, 0);
            // Vertices are listed before triangles in the initializer because Unity rejects
            // triangle indices that point past the current vertex array.
            var rotatedTemplate = new Mesh
            {
                vertices = template.vertices,
                uv = template.uv,
                normals = template.normals,
                triangles = template.triangles
            };
            // Replacing the vertices keeps their count, so the copied triangles stay valid.
            rotatedTemplate.vertices = (from v in rotatedTemplate.vertices
                                        select rotation * (v + new Vector3(offset, 0, 0))).ToArray();
            return rotatedTemplate;
        }

        private void InvokeOnMeshGenerated(EventArgs args)
        {
            // The delegate is null when no handler is subscribed.
            if (mOnMeshGeneratedDelegate != null)
            {
                mOnMeshGeneratedDelegate(this, args);
            }
        }

        private Mesh GenerateGridCellTemplate(IEditableGrid grid)
        {
            // Half the cell length is shrunk to 95%, leaving a gap between neighboring squares.
            // For example, a CellLength of 2 gives diag 0.95 and a square side of 1.9.
            float diag = grid.CellLength * 0.5f * 0.95f;
            Mesh mesh;
            // A fan of four triangles around center vertex 0, with every vertex sharing one UV and
            // an upward normal.
            Mesh realCellTemplate = new Mesh
            {
                vertices = new[]
                {
                    new Vector3(0, 0, 0),
                    new Vector3(-diag, 0, -diag),
                    new Vector3(-diag, 0, diag),
                    new Vector3(diag, 0, diag),
                    new Vector3(diag, 0, -diag)
                },
                uv = new[]
                {
                    new Vector2(0, 1),
                    new Vector2(0, 1),
                    new Vector2(0, 1),
                    new Vector2(0, 1),
                    new Vector2(0, 1)
                },
                normals = new[]
                {
                    Vector3.up,
                    Vector3.up,
                    Vector3.up,
                    Vector3.up,
                    Vector3.up
                },
                triangles = new[]
                {
                    0, 1, 2,
                    0, 2, 3,
                    0, 3, 4,
                    0, 4, 1
                }
            };

            mesh = realCellTemplate;

            return mesh;
        }

        private Mesh GeneratePathIndicatorTemplate(EditableGrid grid)
        {
            // A triangle with its tip at the origin and its base at x = 0.15 × CellLength,
            // half-width 0.05 × CellLength. With a length of 1, the base runs from z = -0.05 to
            // 0.05.
            float minX = 0;
            float maxX = grid.CellLength * 0.15f;
            float minY = 0;
            float maxY = grid.CellLength * 0.05f;

            var template = new Mesh
            {
                vertices = new[] { new Vector3(minX, 0, minY), new Vector3(maxX, 0, maxY), new Vector3(maxX, 0, -maxY) },
                triangles = new[] { 0, 1, 2 },
                uv = new[] { new Vector2(1.0f, 0.1f), new Vector2(1.0f, 0.1f), new Vector2(1.0f, 0.1f) },
                normals = new[] { Vector3.up, Vector3.up, Vector3.up }
            };
            return template;
        }
    }
}
