/*
 * Draws scene-view arrows for links between NodeComponents under this object. Each arrow is a line
 * from a node to each linked node found among the children, with two barbs at the linked end.
 * Links whose target is not among those children are skipped.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  [IgnoreForCoverage]
  public class NodeGraphComponent : MonoBehaviour
  {
    public float Angle = 0.7853982f;
    public Color ArrowColor = Color.red;
    public float ArrowLength;

    private void OnDrawGizmos() {
      var nodeComponents = GetComponentsInChildren<NodeComponent>();

      Gizmos.color = ArrowColor;

      foreach (var nodeComponent in nodeComponents.Where(a => a.NodeDefinition != null)) {
        foreach (var nextNode in nodeComponent.NodeDefinition.Nodes) {
          // Looks up the collected child whose NodeDefinition equals the linked node.
          var nextNodeComponent = nodeComponents.FirstOrDefault(n => n.NodeDefinition == nextNode.Node);

          if (nextNodeComponent == null) {
            continue;
          }
          Gizmos.DrawLine(nodeComponent.gameObject.transform.position,
                          nextNodeComponent.gameObject.transform.position);

          // Points from the linked node back to the source, so the barbs open away from the tip at
          // the linked node.
          var normalizedDirection =
            (nodeComponent.gameObject.transform.position -
             nextNodeComponent.gameObject.transform.position).normalized;
          // RotateTowards turns the shaft direction toward its x-mirrored copy by at most Angle
          // radians; the default is about 45 degrees. Both vectors are unit length, so each barb
          // is ArrowLength long.
          var arrowDirection = Vector3.RotateTowards(normalizedDirection,
                                                     new Vector3(-normalizedDirection.x, normalizedDirection.y,
                                                                 normalizedDirection.z),
                                                     Angle,
                                                     Angle);
          Gizmos.DrawLine(
            nextNodeComponent.gameObject.transform.position + arrowDirection * ArrowLength,
            nextNodeComponent.gameObject.transform.position);

          // The second barb turns toward the y-mirrored copy instead.
          arrowDirection = Vector3.RotateTowards(normalizedDirection,
                                                 new Vector3(normalizedDirection.x, -normalizedDirection.y,
                                                             normalizedDirection.z),
                                                 Angle,
                                                 Angle);
          Gizmos.DrawLine(
            nextNodeComponent.gameObject.transform.position + arrowDirection * ArrowLength,
            nextNodeComponent.gameObject.transform.position);
        }
      }
    }
  }
}
