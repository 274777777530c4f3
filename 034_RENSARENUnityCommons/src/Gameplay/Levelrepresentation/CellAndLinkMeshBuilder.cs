/*
 * Adds a cell body and one border piece per neighbour link to a shared MeshGenerator, raising each
 * link piece to a height that a caller-supplied function computes from that link. The templates
 * are flat XZ pieces around the origin. AddCell places the body at the cell's height, then rotates
 * the straight or corner border template toward each link's direction before passing it on.
 * StartBuilding does nothing; Dispose destroys the three templates, so AddCell must not be called
 * afterwards.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Generates a mesh combining cells and generating links
    /// </summary>
    internal class CellAndLinkMeshBuilder : ICellMeshBuilder
    {
        /// <summary>
        /// Half a cell's width. The body ends at 0.425, leaving a 0.05 band up to 0.475 for the
        /// link pieces.
        /// </summary>
        private const float TEMPLATE_SIDE_LENGTH = 0.475f;
        private const float LINK_WIDTH = 0.05f;
        /// <summary>
        /// Corner pieces span 0.15 along each edge, so straight strips stop at ±0.325, where the
        /// corner pieces begin.
        /// </summary>
        private const float CORNER_WIDTH = 0.15f;

        /// <summary>
        /// Invoked once per neighbour link in AddCell with that link's value. Its result becomes
        /// the piece's height, so links can sit at a different level from the cell body.
        /// </summary>
        private readonly Func<LinkViewModel, float> mGetLinkHeight;
        private readonly MeshGenerator mMeshGenerator;

        /// <summary>
        /// Square body covering ±0.425 on X and Z as four triangles fanned from the centre vertex,
        /// with uv v of 1 where the border pieces use 0.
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
        /// L-shaped piece in the +X/+Z corner of the border band: two 0.05-wide legs reaching from
        /// 0.325 to 0.475, fanned from the outer corner vertex.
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
        /// Border strip on the +X side, spanning x 0.425 to 0.475 and z -0.325 to 0.325, which
        /// leaves the corners to the corner template.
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
        /// Creates an instance of the <see cref="CellAndLinkMeshBuilder"/>
        /// </summary>
        /// <param name="getLinkHeight">Mapping function: LinkViewModel -> height</param>
        /// <param name="meshGenerator">The mesh generator that should be extended by this mesh builder</param>
        public CellAndLinkMeshBuilder(Func<LinkViewModel, float> getLinkHeight, MeshGenerator meshGenerator)
        {
            mGetLinkHeight = getLinkHeight;
            mMeshGenerator = meshGenerator;
        }

        /// <inheritdoc />
        public void AddCell(CellViewModel cell)
        {
            var cellHeightvertexToHeight = Vector2.zero;
            // The body always uses the cell's own height and no rotation; only link pieces take
            // the callback's height.
            mMeshGenerator.AddMesh(mCellTemplate, cellHeightvertexToHeight, cell.Position, cell.Height, Quaternion.identity);

            foreach (var link in cell.NeighbourLinks)
            {
                var direction = link.Key.Direction;
                // Example: a callback returning 2 for a link while the cell height is 0 passes 2
                // for this piece, though the body got 0.
                var height = mGetLinkHeight.Invoke(link.Value);

                if (direction.IsStraight())
                {
                    var vector = direction.ToVector();
                    // Turning +X onto the link direction moves the +X-side strip to the edge
                    // facing that neighbour.
                    var rotation = Quaternion.FromToRotation(Vector3.right, vector.ToVector2D().ToVector3());

                    mMeshGenerator.AddMesh(mStraightLinkTemplate, cellHeightvertexToHeight, cell.Position, height, rotation);
                }
                else
                {
                    // Diagonal links turn the corner template so that its +X axis follows
                    // direction.Right(), not the diagonal itself.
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
            // Qualified with UnityEngine because using System makes a bare Object ambiguous with
            // System.Object.
            UnityEngine.Object.DestroyImmediate(mCellTemplate);
            UnityEngine.Object.DestroyImmediate(mStraightLinkTemplate);
            UnityEngine.Object.DestroyImmediate(mCornerLinkTemplate);
        }

        /// <summary>
        /// Trapezoid on the +X edge, with inner side z ±0.425 and outer side ±0.475, covering the
        /// full border edge with its corners. The returned mesh is new, and whoever keeps it must
        /// destroy it.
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
