/*
 * Links a scene object to a node definition. While the object is selected in the editor, it draws
 * a line halfway toward each scene node whose definition Id appears among its definition's
 * connected nodes.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.ScriptableObjects;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [IgnoreForCoverage]
    public class NodeComponent : MonoBehaviour
    {
        public NodeDefinitionScriptableObject NodeDefinition;

        public string Id => NodeDefinition.Id;

        private void OnDrawGizmosSelected()
        {
            if (NodeDefinition == null)
            {
                return;
            }

            var connectedNodeDefinitions = NodeDefinition.Nodes.Select(b => b.Node.Id);
            foreach (var node in FindObjectsOfType<NodeComponent>().Where(a => a.NodeDefinition != null && connectedNodeDefinitions.Contains(a.NodeDefinition.Id)).ToList())
            {
                var direction = node.transform.position - this.transform.position;
                var directionNormalized = direction.normalized;
                var position = transform.position;
                position.z -= 5;
                // Normalized direction times magnitude times 0.5 equals direction / 2. A node at
                // (0, 0, 0) with a neighbour at (10, 0, 0) draws from (0, 0, -5) to (5, 0, -5),
                // since both ends are shifted 5 down z.
                var endPosition = transform.position + directionNormalized * direction.magnitude * 0.5f;
                endPosition.z -= 5;
                Gizmos.DrawLine(position, endPosition);
            }
        }
    }
}
