/*
 * This script exports meshes into external .obj files.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    /// <summary>
    /// Each writer builds the whole Wavefront OBJ text in memory, then writes it in one call to a
    /// StreamWriter that replaces any existing file at path. Every writer negates the x coordinate.
    /// OBJ indices are 1-based, so every index gets +1.
    /// </summary>
    public class ObjExporter
    {
        /// <summary>
        /// Writes one group named after the MeshFilter, with world-space vertices, normals and UVs,
        /// followed by the faces of all submeshes.
        /// </summary>
        public static void MeshToString(MeshFilter mf, string path)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                Mesh m = mf.sharedMesh;
                StringBuilder sb = new StringBuilder();

                sb.Append("g ").Append(mf.name).Append("\n");
                foreach (Vector3 lv in m.vertices)
                {
                    // TransformPoint applies the object's position, rotation and scale.
                    // TransformDirection below applies only rotation, so normals stay unit length.
                    Vector3 wv = mf.transform.TransformPoint(lv);

                    //This is sort of ugly - inverting x-component since we're in
                    //a different coordinate system than "everyone" is "used to".
                    sb.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}\n", -wv.x, wv.y, wv.z));
                }

                sb.Append("\n");

                foreach (Vector3 lv in m.normals)
                {
                    Vector3 wv = mf.transform.TransformDirection(lv);

                    sb.Append(string.Format(CultureInfo.InvariantCulture, "vn {0} {1} {2}\n", -wv.x, wv.y, wv.z));
                }
                sb.Append("\n");

                foreach (Vector2 v in m.uv)
                {
                    sb.Append(string.Format(CultureInfo.InvariantCulture, "vt {0} {1}\n", v.x, v.y));
                }

                // All submeshes index into the same vertex arrays, so their triangles go into one
                // face list with no submesh boundaries marked.
                for (int j = 0; j < m.subMeshCount; j++)
                {
                    int[] triangles = m.GetTriangles(j);
                    // Each face reuses one index for vertex, UV and normal, because Unity stores
                    // these arrays in parallel per vertex. For example, triangle (0,1,2) is
                    // written as "f 2/2/2 1/1/1 3/3/3".
                    for (int i = 0; i < triangles.Length; i += 3)
                    {
                        //Because we inverted the x-component, we also needed to alter the triangle winding.
                        sb.Append(string.Format("f {1}/{1}/{1} {0}/{0}/{0} {2}/{2}/{2}\n",
                            triangles[i] + 1, triangles[i + 1] + 1, triangles[i + 2] + 1));
                    }
                }

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Writes caller-supplied vertices as given, with no transform except negating x. quads is
        /// read in groups of four, so its count must be a multiple of four, or the last group reads
        /// past the end.
        /// </summary>
        public static void VerticesQuadsToString(List<Vector3> vertices, List<int> quads, string path, string name)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("g ").Append(name).Append("\n");
                foreach (Vector3 v in vertices)
                {
                    sb.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}\n", -v.x, v.y, v.z));
                }

                sb.Append("\n");

                // For example, quads [0,1,2,3] gives "f 1 2 3 4", with the indices kept in list
                // order.
                for (int i = 0; i < quads.Count; i += 4)
                {
                    sb.Append(string.Format("f {0} {1} {2} {3}\n", quads[i] + 1, quads[i + 1] + 1, quads[i + 2] + 1,
                        quads[i + 3] + 1));
                }

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Same as the quad writer, but its quads parameter is read in groups of three. Its count
        /// must be a multiple of three.
        /// </summary>
        public static void VerticesTrianglesToString(List<Vector3> vertices, List<int> quads, string path, string name)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("g ").Append(name).Append("\n");
                foreach (Vector3 v in vertices)
                {
                    sb.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}\n", -v.x, v.y, v.z));
                }

                sb.Append("\n");

                // For example, [4,5,6] gives "f 5 6 7".
                for (int i = 0; i < quads.Count; i += 3)
                {
                    sb.Append(string.Format("f {0} {1} {2}\n", quads[i] + 1, quads[i + 1] + 1, quads[i + 2] + 1));
                }

                sw.Write(sb.ToString());
            }
        }
    }
}
