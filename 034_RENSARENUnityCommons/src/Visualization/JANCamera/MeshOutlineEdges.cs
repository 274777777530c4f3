/*
 * Component holding a public list of MeshEdge values, created empty so it starts non-null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public class MeshOutlineEdges : MonoBehaviour
    {
        public List<MeshEdge> CameraMeshOutlineEdges = new List<MeshEdge>();
    }
}
