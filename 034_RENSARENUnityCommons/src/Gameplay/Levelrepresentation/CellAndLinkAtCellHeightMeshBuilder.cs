/*
 * Adds one cell and its outgoing link pieces to a shared MeshGenerator, drawing every link at the
 * cell's own height. The three templates are flat pieces in the XZ plane around the origin: a
 * square cell body and thin border pieces. Each AddCell call hands the templates to the generator
 * with the cell's position, its height and a rotation that turns the template's +X side toward the
 * link direction. StartBuilding has no work, and Dispose destroys the templates, so the builder
 * must not be used after it.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Generates a mesh combining cells and generating links with the height of the cell for the explored version (multiple explorations)
    /// </summary>
    internal class CellAndLinkAtCellHeightMeshBuilder : ICellMeshBuilder
    {
        /// <summary>
        /// Half the side of a cell's footprint. The body stops LINK_WIDTH short of it (0.475 - 0.05
        /// = 0.425), leaving a 0.05 border band for the link pieces.
        /// </summary>
        private const float TEMPLATE_SIDE_LENGTH = 0.475f;
        private const float LINK_WIDTH = 0.05f;
        /// <summary>
        /// Length of the corner pieces along each edge. Straight strips stop this far from the
        /// corner, at ±(0.475 - 0.15) = ±0.325, so corner and straight pieces meet without
        /// overlapping.
        /// </summary>
        private const float CORNER_WIDTH = 0.15f;

        /// <summary>
        /// Receives every piece; this builder only appends to it, and Dispose leaves it alone.
        /// </summary>
        private readonly MeshGenerator mMeshGenerator;

        /// <summary>
        /// Square body from -0.425 to 0.425 on X and Z, built as a fan of four triangles around
        /// centre vertex 0. It is wound clockwise seen from above, so it faces up like its normals.
        /// Its uv v of 1 differs from the border pieces' 0, so a material can tell body from
        /// border.
        /// </summary>
        private readonly Mesh mCellTemplate = new Mesh
        {
            vertices = new[]
            {
                new Vector3(0f, 0f, 0f), new Vector3(-TEMPLATE_SIDE_LENGTH + LINK_WIDTH, 0f, -TEMPLATE_SIDE_LENGTH + LINK_WIDTH), new Vector3(-TEMPLATE_SIDE_LENGTH + LINK_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - LINK_WIDTH),
                new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - LINK_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, -TEMPLATE_SIDE_LENGTH + LINK_WIDTH)
            },

            uv = new[] {new Vector2(0f, 1f), new Vector2(0f, 1f), new Vector2(0f, 1f), new Vector2(0f, 1f), new Vector2(0f, 1f)},
            normals = new[] {Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up},
            triangles = new[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 1 }
        };

        /// <summary>
        /// L-shaped piece filling the +X/+Z corner of the border band, with a 0.05-wide leg along
        /// each edge running from 0.325 to 0.475, fanned around outer corner vertex 2.
        /// </summary>
        private readonly Mesh mCornerLinkTemplate = new Mesh
        {
            vertices = new[]
            {
                new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - CORNER_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH, 0f, TEMPLATE_SIDE_LENGTH - CORNER_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH, 0f, TEMPLATE_SIDE_LENGTH),
                new Vector3(TEMPLATE_SIDE_LENGTH - CORNER_WIDTH, 0f, TEMPLATE_SIDE_LENGTH), new Vector3(TEMPLATE_SIDE_LENGTH - CORNER_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - LINK_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - LINK_WIDTH)
            },

            uv = new[] {new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f)},
            normals = new[] {Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up},
            triangles = new[] {2, 1, 0, 2, 0, 5, 2, 5, 4, 2, 4, 3}
        };

        /// <summary>
        /// Strip on the +X edge between x 0.425 and 0.475, running z -0.325 to 0.325 so the corners
        /// are left to the corner pieces; rotated copies serve the other straight directions.
        /// </summary>
        private readonly Mesh mStraightLinkTemplate = new Mesh
        {
            vertices = new[]
            {
                new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, -TEMPLATE_SIDE_LENGTH + CORNER_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - CORNER_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH, 0f, -TEMPLATE_SIDE_LENGTH + CORNER_WIDTH),
                new Vector3(TEMPLATE_SIDE_LENGTH, 0f, TEMPLATE_SIDE_LENGTH - CORNER_WIDTH)
            },

            uv = new[] {new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f)},
            normals = new[] {Vector3.up, Vector3.up, Vector3.up, Vector3.up},
            triangles = new[] { 0, 1, 2, 2, 1, 3 }
        };

        /// <summary>
        /// Creates an instance of the <see cref="CellAndLinkAtCellHeightMeshBuilder"/>
        /// </summary>
        /// <param name="meshGenerator">The mesh generator that should be extended by this mesh builder</param>
        public CellAndLinkAtCellHeightMeshBuilder(MeshGenerator meshGenerator)
        {
            mMeshGenerator = meshGenerator;
        }

        /// <inheritdoc />
        public void AddCell(CellViewModel cell)
        {
            var cellHeightvertexToHeight = Vector2.zero;
            // The body is not rotated. The same zero Vector2 is passed unchanged for the body and
            // every link piece.
            mMeshGenerator.AddMesh(mCellTemplate, cellHeightvertexToHeight, cell.Position, cell.Height, Quaternion.identity);

            // One piece per neighbour link; a cell with no links gets only its body.
            foreach (var link in cell.NeighbourLinks)
            {
                var direction = link.Key.Direction;
                // Links take the cell's height, so every piece added for this cell lies at one
                // level.
                var height = cell.Height;

                if (direction.IsStraight())
                {
                    var vector = direction.ToVector();
                    // The straight template lies on the +X side, so rotating +X onto the link
                    // direction moves the strip to the edge facing that neighbour.
                    var rotation = Quaternion.FromToRotation(Vector3.right, vector.ToVector2D().ToVector3());

                    mMeshGenerator.AddMesh(mStraightLinkTemplate, cellHeightvertexToHeight, cell.Position, height, rotation);
                }
                else
                {
                    // Diagonal links turn the corner template, which sits in the +X/+Z corner, so
                    // that its +X axis follows direction.Right() rather than the diagonal itself.
                    var rotationDirection = direction.Right();
                    var rotation = Quaternion.FromToRotation(Vector3.right, rotationDirection.ToVector().ToVector2D().ToVector3());

                    mMeshGenerator.AddMesh(mCornerLinkTemplate, cellHeightvertexToHeight, cell.Position, height, rotation);
                }
            }
        }

        /// <inheritdoc />
        public void StartBuilding()
        {
            // Nothing to do here
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Destroys the templates immediately, also outside play mode; AddCell must not run
            // after this.
            Object.DestroyImmediate(mCellTemplate);
            Object.DestroyImmediate(mStraightLinkTemplate);
            Object.DestroyImmediate(mCornerLinkTemplate);
        }
        /// <summary>
        /// Builds a trapezoid on the +X edge whose inner side spans z ±0.425 and outer side ±0.475,
        /// covering the whole border edge including its corners. The mesh is new, and whoever keeps
        /// it must destroy it.
        /// </summary>
        private static Mesh GenerateFullStraightLinkTemplate()
        {
            var mesh = new Mesh
            {
                vertices = new[] {new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, -TEMPLATE_SIDE_LENGTH + LINK_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH - LINK_WIDTH, 0f, TEMPLATE_SIDE_LENGTH - LINK_WIDTH), new Vector3(TEMPLATE_SIDE_LENGTH, 0f, -TEMPLATE_SIDE_LENGTH), new Vector3(TEMPLATE_SIDE_LENGTH, 0f, TEMPLATE_SIDE_LENGTH)},
                uv = new[] {new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f)},
                normals = new[] {Vector3.up, Vector3.up, Vector3.up, Vector3.up},
                triangles = new[] { 0, 1, 2, 2, 1, 3 }
            };
            return mesh;
        }
    }
}
