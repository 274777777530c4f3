/*
 * Merges placed and rotated copies of template meshes into a few large meshes. Data builds up in
 * MeshData chunks. A new chunk starts when the next template would push the count to 65535, and
 * the vertex offset then restarts at zero so triangle indices stay local to their chunk.
 * CreateMeshes turns each chunk into one Mesh named after the base name plus the chunk's index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public class MeshGenerator {
        /// <summary>
        /// Returns the world height for a template vertex, given its index and its own y value.
        /// </summary>
        public delegate float VertexToHeight(int index, float templateY);

        private readonly string mMeshName;
        private readonly Vector3 mPositionOffset;
        private readonly List<MeshData> mMeshes = new List<MeshData>();
        /// <summary>
        /// Count of vertices already in the current chunk; it is added to each incoming triangle
        /// index.
        /// </summary>
        private int mVertexIndexOffset = 0;

        public MeshGenerator( Vector3 positionOffset, string meshName ) {
            mPositionOffset = positionOffset;
            mMeshName = meshName;
            mMeshes.Add( new MeshData() );
        }

        public void AddMesh( Mesh template, Vector2 uvOffset, Vector2 position, VertexToHeight vertexToHeight, Quaternion rotation ) {

            Vector3[] templateVertices = template.vertices;
            Vector2[] templateUv = template.uv;
            Vector3[] templateNormals = template.normals;
            int[] templateTriangles = template.triangles;

            // Starts a new chunk when the vertices already present plus this template's triangle
            // index count would reach 65535.
            if (mVertexIndexOffset + templateTriangles.Length >= 65535) {
                mMeshes.Add( new MeshData() );
                mVertexIndexOffset = 0;
            }

            MeshData meshData = mMeshes[mMeshes.Count-1];
            meshData.Vertices.AddRange( templateVertices.Select( (vertex, index) =>
                rotation * vertex + GetPositionForCell( position, vertexToHeight(index, vertex.y) ) ) );
            meshData.UV.AddRange( templateUv.Select( uv => uv + uvOffset ) );
            meshData.Normals.AddRange( templateNormals );
            // If the chunk already holds 300 vertices, template triangle 0,1,2 becomes
            // 300,301,302.
            meshData.Triangles.AddRange( templateTriangles.Select( index => index + mVertexIndexOffset ) );
            mVertexIndexOffset += templateVertices.Length;
        }

        public void AddMesh( Mesh template, Vector2 uvOffset, Vector2 position, float height, Quaternion rotation ) {
            // Same as above, but every vertex gets the one fixed height.
            AddMesh( template, uvOffset, position, ( index, templateHeight ) => height, rotation );
        }

        private Vector3 GetPositionForCell( Vector2 position, float height ) {
            // Cell (2, 3) at height 0.5 with offset (0, 0.02, 0) gives (2.5, 0.52, 3.5), which is
            // the centre of the cell.
            return new Vector3( position.x + 0.5f, height, position.y + 0.5f ) * 1.0f + mPositionOffset;
        }

        public Mesh[] CreateMeshes() {
            // The first chunk exists from construction, so at least one mesh is returned, even if
            // it is empty.
            return mMeshes.Select( (data, i) => new Mesh {
                    name = string.Format( "{0}{1}", mMeshName, i ),
                    vertices = data.Vertices.ToArray(),
                    uv = data.UV.ToArray(),
                    normals = data.Normals.ToArray(),
                    triangles = data.Triangles.ToArray(),
                }
            ).ToArray();
        }

        private class MeshData {
            /// <summary>
            /// Capacities are preset to the chunk limits so the lists do not grow while filling.
            /// </summary>
            public readonly List<Vector3> Normals = new List<Vector3>( 32767 );
            public readonly List<int> Triangles = new List<int>( 65535 );
            public readonly List<Vector2> UV = new List<Vector2>( 32767 );
            public readonly List<Vector3> Vertices = new List<Vector3>( 32767 );
        }
    }
}
