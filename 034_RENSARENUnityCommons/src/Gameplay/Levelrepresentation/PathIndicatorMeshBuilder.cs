/*
 * Builds small triangle markers for path-locked directions of grid cells. One template triangle is
 * moved toward the cell edge and rotated in 45° steps to give eight direction templates. AddCells
 * adds, for each cell, a copy of every template whose direction IsPathLocked reports for the view
 * type. The copies go into a MeshGenerator raised 0.02 above the cells. Dispose destroys the
 * template meshes only; the meshes returned by CreateMeshes stay with the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public sealed class PathIndicatorMeshBuilder : IDisposable {
        private const float CELL_SIDE_LENGTH = 1;

        /// <summary>
        /// Eight entries, one per direction, filled in the constructor.
        /// </summary>
        private readonly Dictionary<DirectionType, Mesh> mIndicatorTemplates = new Dictionary<DirectionType, Mesh>( 8, DirectionTypeEqualityComparer.Instance );
        private readonly Mesh mIndicatorTemplate0;
        /// <summary>
        /// The 0.02 vertical offset lifts the indicators just above the cell surface.
        /// </summary>
        private readonly MeshGenerator mMeshGenerator = new MeshGenerator( new Vector3( 0, 0.02f, 0 ), "PathIndicators");
        private GridViewType mGridViewType;
        private bool mIsDisposed;

        public PathIndicatorMeshBuilder( GridViewType type ) {
            mGridViewType = type;
            mIndicatorTemplate0 = GeneratePathIndicatorTemplate();

            // Offset is -1 * 0.5 + 0.025 = -0.475, so before rotation the tip sits at x = -0.475
            // and the base at x = -0.325, inside a 1-unit cell centred on the origin.
            mIndicatorTemplates.Add( DirectionType.North, CreateRotatedTemplate( mIndicatorTemplate0, 0, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.NorthEast,
                CreateRotatedTemplate( mIndicatorTemplate0, 45, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.East, CreateRotatedTemplate( mIndicatorTemplate0, 90, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.SouthEast,
                CreateRotatedTemplate( mIndicatorTemplate0, 135, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.South,
                CreateRotatedTemplate( mIndicatorTemplate0, 180, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.SouthWest,
                CreateRotatedTemplate( mIndicatorTemplate0, 225, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.West, CreateRotatedTemplate( mIndicatorTemplate0, 270, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
            mIndicatorTemplates.Add( DirectionType.NorthWest, CreateRotatedTemplate( mIndicatorTemplate0, 315, -CELL_SIDE_LENGTH * 0.5f + 0.025f ) );
        }

        public void Dispose() {
            // Repeated calls return early, so no mesh is destroyed twice.
            if ( mIsDisposed ) return;

            UnityEngine.Object.DestroyImmediate( mIndicatorTemplate0 );
            foreach (KeyValuePair<DirectionType, Mesh> kvp in mIndicatorTemplates) {
                UnityEngine.Object.DestroyImmediate( kvp.Value );
            }

            mIsDisposed = true;
        }

        private static Mesh GeneratePathIndicatorTemplate() {
            Mesh mesh = new Mesh();
            // A flat triangle: tip at the origin, base 0.15 along x and 0.1 wide in z.
            mesh.vertices = new Vector3[] {
                new Vector3( 0, 0, 0 ),
                new Vector3( 0.15f, 0, 0.05f ),
                new Vector3( 0.15f, 0, -0.05f ),
            };
            mesh.triangles = new int[] {
                0, 1, 2
            };
            // All three vertices share one UV point, so the whole triangle samples a single texel.
            mesh.uv = new Vector2[] {
                new Vector2( 1.0f, 0.1f ),
                new Vector2( 1.0f, 0.1f ),
                new Vector2( 1.0f, 0.1f ),
            };
            // Upward normals on all three vertices make the triangle lie flat and face up.
            mesh.normals = new Vector3[] {
                Vector3.up,
                Vector3.up,
                Vector3.up,
            };
            return mesh;
        }

        private static Mesh CreateRotatedTemplate( Mesh template, float angle, float offset ) {
            Quaternion rotation = Quaternion.Euler( 0, angle, 0 );
            Mesh mesh = new Mesh {
                vertices = template.vertices,
                uv = template.uv,
                normals = template.normals,
                triangles = template.triangles

            };
            // The offset is applied before the rotation, so the shift turns with the angle: at 90°
            // the tip ends up 0.475 along z instead of x.
            mesh.vertices = mesh.vertices.Select( v => rotation * (v + new Vector3( offset, 0, 0 )) ).ToArray();
            return mesh;
        }

        public void AddCells( CellViewModel[] cells ) {
            foreach (CellViewModel cell in cells) {
                AddCell( cell );
            }
        }

        private void AddCell( CellViewModel cell ) {
            foreach (var indicatorTemplate in
                mIndicatorTemplates
                    .Where( indicatorTemplate => cell.IsPathLocked( indicatorTemplate.Key, mGridViewType ) ) ) {
                // The identity rotation is used because each template is already rotated; every
                // vertex sits at the cell's height.
                mMeshGenerator.AddMesh( indicatorTemplate.Value, Vector2.zero, cell.Position, cell.Height, Quaternion.identity );
            }
        }

        public Mesh[] CreateMeshes() {
            // Returns the merged meshes; Dispose does not destroy them.
            return mMeshGenerator.CreateMeshes();
        }
    }
}
