/*
 * Merges copies of template meshes into one mesh. AddMesh appends a template's vertices shifted by
 * a position, its UVs shifted by an offset, its normals unchanged and its triangle indices
 * rebased, and CreateMesh copies the accumulated lists into a new Mesh. Nothing is ever cleared,
 * so each CreateMesh call includes every template added so far.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class MeshGenerator
    {
        private readonly List<Vector3> mVertices;
        private readonly List<Vector2> mUV;
        private readonly List<Vector3> mNormals;
        private readonly List<int> mTriangles;

        private int mVertexIndexOffset = 0;

        public MeshGenerator()
        {
            mVertices = new List<Vector3>();
            mUV = new List<Vector2>();
            mNormals = new List<Vector3>();
            mTriangles = new List<int>();
        }

        public void AddMesh(Mesh template, Vector3 position, Vector2 uvOffset)
        {
            mVertices.AddRange(template.vertices.Select(vertex => vertex + position));
            mUV.AddRange(template.uv.Select(uv => uv + uvOffset));
            mNormals.AddRange(template.normals);
            // Indices are rebased by the vertex count already added: after a four-vertex template,
            // the next template's index 0 becomes 4.
            mTriangles.AddRange(template.triangles.Select(index => index + mVertexIndexOffset));

            mVertexIndexOffset += template.vertices.Length;
        }

        public Mesh CreateMesh()
        {
            var mesh = new Mesh {
                vertices = mVertices.ToArray(),
                uv = mUV.ToArray(),
                normals = mNormals.ToArray(),
                triangles = mTriangles.ToArray()
            };

            return mesh;
        }
    }
}
