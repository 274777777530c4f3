/*
 * Builds geometry for line-of-sight data. For every entry on a cell, and on each of its neighbour
 * links, it adds one upright box to a shared MeshGenerator, with the box's bottom and top derived
 * from the entry's MinHeight and MaxHeight. Cell boxes sit at the cell position, and link boxes
 * sit halfway toward the neighbour. A set of link midpoints already handled keeps a link seen from
 * both of its cells from being added twice. StartBuilding clears that set, so it must be called
 * before each new build, and Dispose destroys the box template.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Generates a mesh combining all the LoS Data information of a level
    /// </summary>
    public class LineOfSightDataCellMeshBuilder : ICellMeshBuilder
    {
        /// <summary>
        /// Half the box width, giving a 0.35 by 0.35 footprint, so a cell box and a straight link
        /// box 0.5 apart do not touch (0.175 vs 0.325).
        /// </summary>
        private const float CUBE_SIDE_LENGTH_HALF = 0.175f;

        private readonly MeshGenerator mMeshGenerator;
        /// <summary>
        /// Box from y 0 to 1 with 24 vertices, four per face, so each face keeps its own normal and
        /// shades flat. Uv v follows the template y, 0 at the bottom and 1 at the top, while the
        /// height callback decides where bottom and top end up.
        /// </summary>
        private readonly Mesh mTemplate = new Mesh
        {
            vertices = new[]
            {
                // Bottom
                new Vector3(CUBE_SIDE_LENGTH_HALF, 0f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 0f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 0f, -CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 0f, -CUBE_SIDE_LENGTH_HALF),
                // Top
                new Vector3(CUBE_SIDE_LENGTH_HALF, 1f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 1f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 1f, -CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 1f, -CUBE_SIDE_LENGTH_HALF),
                // Side
                new Vector3(CUBE_SIDE_LENGTH_HALF, 0f, CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 1f, -CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 1f, CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 0f, -CUBE_SIDE_LENGTH_HALF),
                // Side
                new Vector3(-CUBE_SIDE_LENGTH_HALF, 0f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 1f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 1f, -CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 0f, -CUBE_SIDE_LENGTH_HALF),
                // Side
                new Vector3(-CUBE_SIDE_LENGTH_HALF, 1f, -CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 0f, -CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 0f, -CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 1f, -CUBE_SIDE_LENGTH_HALF),
                // Side
                new Vector3(CUBE_SIDE_LENGTH_HALF, 0f, CUBE_SIDE_LENGTH_HALF), new Vector3(CUBE_SIDE_LENGTH_HALF, 1f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 0f, CUBE_SIDE_LENGTH_HALF), new Vector3(-CUBE_SIDE_LENGTH_HALF, 1f, CUBE_SIDE_LENGTH_HALF),
            },
            triangles = new []
            {
                0, 1, 2, 2, 3, 0,
                4, 6, 5, 7, 6, 4,
                8, 9, 10, 11, 9, 8,
                12, 13, 14, 12, 14, 15,
                16, 17, 18, 17, 16, 19,
                20, 21, 22, 21, 23, 22
            },

            uv = new[]
            {
                new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 1),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 0),
                new Vector2(0, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 1),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 0), new Vector2(0, 1)                
            },
            normals = new[]
            {
                new Vector3(0, -1, 0), new Vector3(0, -1, 0), new Vector3(0, -1, 0), new Vector3(0, -1, 0),
                new Vector3(0, 1, 0), new Vector3(0, 1, 0), new Vector3(0, 1, 0), new Vector3(0, 1, 0),
                new Vector3(1, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 0),
                new Vector3(-1, 0, 0), new Vector3(-1, 0, 0), new Vector3(-1, 0, 0), new Vector3(-1, 0, 0),
                new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1),
                new Vector3(0, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 0, 1)
            }
        };
        /// <summary>
        /// Midpoints of links already handled in the current build, compared with exact
        /// per-component equality.
        /// </summary>
        private readonly HashSet<Vector2> mVisitedPositions = new HashSet<Vector2>();

        /// <summary>
        /// Creates an instance of the <see cref="LineOfSightDataCellMeshBuilder"/>
        /// </summary>
        /// <param name="meshGenerator">The mesh generator that should be extended by this mesh builder</param>
        public LineOfSightDataCellMeshBuilder(MeshGenerator meshGenerator)
        {
            mMeshGenerator = meshGenerator;
        }

        /// <inheritdoc />
        public void AddCell(CellViewModel cell)
        {
            // Add cells
            if (cell.LineOfSightData != null)
            {
                // A cell without line-of-sight data adds no box of its own, but its links are
                // still processed below.
                foreach (var entry in cell.LineOfSightData)
                {
                    // Local copy captured by the lambda, so the callback reads this entry's
                    // heights.
                    var me = entry;
                    // Given a template vertex's y, bottom vertices (y 0) get MinHeight and top
                    // vertices (y 1) get MaxHeight - 1, so the result plus the template y is
                    // MinHeight or MaxHeight. Example: MinHeight 2 and MaxHeight 5 yield 2 and 4.
                    MeshGenerator.VertexToHeight transformVertexToWaterInGround = (index, vertexHeight) => (vertexHeight <= 0f ? me.MinHeight : me.MaxHeight) - vertexHeight;
                    mMeshGenerator.AddMesh(mTemplate, Vector2.zero, cell.Position, transformVertexToWaterInGround, Quaternion.identity);
                }
            }

            // Add links
            foreach (var keyValuePair in cell.NeighbourLinks)
            {
                // Link boxes go halfway to the neighbour. Cell (3, 4) with direction vector (1, 0)
                // lands at (3.5, 4), the same point the neighbour at (4, 4) reaches with (-1, 0)
                // if it lists the link back.
                var position = cell.Position + keyValuePair.Key.Direction.ToVector().ToVector2D().ToVector2() / 2f;
                // Skips a midpoint already handled in this build, as happens when the neighbour
                // cell was added first.
                if (mVisitedPositions.Contains(position))
                {
                    continue;
                }

                // A link without data adds nothing but is still marked visited below.
                if (keyValuePair.Value.LineOfSightData != null)
                {
                    foreach (var entry in keyValuePair.Value.LineOfSightData)
                    {
                        var me = entry;
                        MeshGenerator.VertexToHeight transformVertexToWaterInGround = (index, vertexHeight) => (vertexHeight <= 0f ? me.MinHeight : me.MaxHeight) - vertexHeight;
                        mMeshGenerator.AddMesh(mTemplate, Vector2.zero, position, transformVertexToWaterInGround, Quaternion.identity);
                    }
                }

                // Marking after adding means the boxes for this midpoint are added once per build.
                mVisitedPositions.Add(position);
            }
        }

        /// <inheritdoc />
        public void StartBuilding()
        {
            // Without this, midpoints from a previous build would stay marked and their link boxes
            // would be skipped.
            mVisitedPositions.Clear();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Destroys the shared template; AddCell must not run afterwards.
            Object.DestroyImmediate(mTemplate);
        }
    }
}
