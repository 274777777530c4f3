/*
 * Describes a drawn road between exactly two NodeComponents as a chain of Transforms: the first
 * node, this object's children in hierarchy order, then the second node. LoadRoadVertices rebuilds
 * that chain and pushes it to a LineRenderer. The editor method creates evenly spaced child
 * vertices between the two nodes.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public class NodeVisualRoadComponent : MonoBehaviour
  {
    [SerializeField]
    public List<NodeComponent> NodeComponents = new List<NodeComponent>();

    [SerializeField]
    public List<Transform> Vertices = new List<Transform>();

    public void LoadRoadVertices() {
      // With any node count other than two, Vertices and the line are left unchanged.
      if (NodeComponents.Count != 2) {
        Logger.Debug.Error(string.Format("{0}.{1}(): Cannot load road vertices with {2} instead of 2 Nodes!",
                                         nameof(NodeVisualRoadComponent),
                                         nameof(LoadRoadVertices),
                                         NodeComponents.Count));
        return;
      }

      // Example: two children give four vertices: node 0, child 0, child 1, node 1.
      List<Transform> vertices = new List<Transform> { NodeComponents[0].transform };

      for (int i = 0; i < transform.childCount; ++i) {
        vertices.Add(transform.GetChild(i));
      }

      vertices.Add(NodeComponents[1].transform);

      Vertices.Clear();
      Vertices.AddRange(vertices);
      SetToLineRenderer();
    }

    public void SetToLineRenderer() {
      var lineRenderer = GetComponent<LineRenderer>();

      if (lineRenderer == null) {
        return;
      }

      // Positions are copied once, so a vertex moved later only shows after another call.
      lineRenderer.positionCount = Vertices.Count;

      for (int i = 0; i < Vertices.Count; ++i) {
        lineRenderer.SetPosition(i, Vertices[i].position);
      }
    }

    public void EDITOR_ONLY_CreateRoadVertices(int count, GameObject prefab) {
      // Accepted counts are 1 to 10.
      if (count <= 0 || count > 10) {
        Debug.LogError($"{nameof(NodeVisualRoadComponent)}.{nameof(EDITOR_ONLY_CreateRoadVertices)}():" +
                       $" Vertex count was set to {count}, but has to be larger than 0 and smaller than 10. Aborted.");
        return;
      }

      GameObject prefabTmp = null;
      if (prefab == null) {
        Debug.LogWarning($"{nameof(NodeVisualRoadComponent)}.{nameof(EDITOR_ONLY_CreateRoadVertices)}():" +
                         $" Prefab was null. Defaulting to empty GameObject.");
        // This temporary object, kept in prefabTmp, is destroyed at the end.
        prefab = prefabTmp = new GameObject();
      }


      if (NodeComponents.Count != 2) {
        Debug.LogError($"{nameof(NodeVisualRoadComponent)}.{nameof(EDITOR_ONLY_CreateRoadVertices)}():" +
                       $" Cannot create vertices, there are {NodeComponents.Count} instead of 2 nodes connected!" +
                       $" Aborted.");
        return;
      }

      // Destroying children while iterating the transform can skip some, so the outer loop repeats
      // until none remain.
      while (transform.childCount > 0) {
        foreach (Transform child in transform) {
          GameObject.DestroyImmediate(child.gameObject);
        }
      }

      var middle = NodeComponents[1].transform.position + NodeComponents[0].transform.position;
      middle /= 2;

      var step = NodeComponents[1].transform.position - NodeComponents[0].transform.position;
      // Example: nodes at (0,0,0) and (4,0,0) with count 3 give a step of (1,0,0) and vertices at
      // x = 1, 2 and 3.
      step /= (count + 1);
      var start = NodeComponents[0].transform.position;

      for (int i = 0; i < count; ++i) {
        var instance = Instantiate(prefab, transform, false);

        var position = (start + (i + 1) * step);
        // Unity compares Vector3 values approximately. The midpoint vertex, x = 2 in that example,
        // moves a tenth of a step to 2.1.
        if (position == middle) {
          position += 0.1f * step;
        }
        instance.transform.position = position;
      }

      if (prefabTmp != null) {
        DestroyImmediate(prefabTmp);
      }
    }
  }
}
