/*
 * Finds every Rigidbody in the scene and reduces the set to distinct root objects that pass the
 * TargetLayer filter. Each root whose position lies inside one of this object's child box
 * colliders is reparented under Parent. Before the test, the boxes are shrunk on X and Z by
 * InsideOffset, and the gizmo draws the same shrunk boxes. The method runs from the context menu
 * or another component. Afterwards it disables the box colliders and this component.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class EnableUseGravityForRigidbodyInTrigger : MonoBehaviour
    {
        public float InsideOffset = 0.25f;
        public Transform Parent;
        public bool ShowRepeatingLogs;
        public LayerMask TargetLayer;

        /// <summary>
        /// A mask value of zero means no layer was chosen and every root passes. Otherwise the
        /// root's layer bit must be set. For example, layer 8 tests bit 1 &lt;&lt; 8 = 256.
        /// </summary>
        bool MatchesTargetLayer(GameObject root)
        {
            return TargetLayer.value == 0 || (TargetLayer.value & 1 << root.layer) != 0;
        }

        [ContextMenu("Enable UseGravity")]
        public void EnableUseGravity()
        {
            // Without a Parent there is nowhere to move objects, so the method returns before any
            // logging or disabling.
            if (Parent == null) return;

            var rigidBodies = FindObjectsOfType<Rigidbody>();
            Debug.Log("# of rb in scene: " + rigidBodies.Length);

            if (rigidBodies.Length > 0)
            {
                var colliders = GetComponentsInChildren<BoxCollider>();
                Debug.LogError("# of collider found: " + colliders.Length);

                var tempGos = new List<GameObject>();

                foreach (var rb in rigidBodies)
                {
                    
                    // Bodies are grouped by their topmost transform, so several rigidbodies in one
                    // hierarchy give one root, and the Contains check keeps it once.
                    var rootGo = rb.transform.root.gameObject;

                    if (!tempGos.Contains(rootGo) && MatchesTargetLayer(rootGo))
                    {
                        tempGos.Add(rootGo);
                        if (ShowRepeatingLogs)
                            Debug.Log("Adding: " + rootGo.name, rootGo);
                    }
                }

                Debug.Log("added GOs to tempGos: " + tempGos.Count);

                if (tempGos.Count > 0)
                {
                    // set bounds
                    List<Bounds> triggerBounds = new List<Bounds>();

                    foreach (var col in colliders)
                    {

                        var bounds = col.bounds;
                        // Only X and Z shrink, so height is unchanged. For example, a box spanning
                        // 0 to 4 with InsideOffset 0.25 becomes 0.25 to 3.75.
                        bounds.min = new Vector3(bounds.min.x + InsideOffset, bounds.min.y, bounds.min.z + InsideOffset);  
                        bounds.max = new Vector3(bounds.max.x - InsideOffset, bounds.max.y, bounds.max.z - InsideOffset);

                        triggerBounds.Add(bounds);

                    }

                    int trueCount = 0;
                    foreach (var go in tempGos)
                    {
                        foreach (var bounds in triggerBounds)
                        {
                            // Only the root's pivot position is tested, not its extent. A root
                            // inside two overlapping boxes is counted once per box, so trueCount
                            // can exceed the number of roots.
                            if (bounds.Contains(go.transform.position))
                            {
                                if (ShowRepeatingLogs)
                                    Debug.Log("useGravity for: " + go.name, go);
                            
                                trueCount++;
                                foreach (var tgo in tempGos)
                                {
                                    go.transform.parent = Parent;
                                }
                            }
                            else
                            {
                                if (ShowRepeatingLogs)
                                    Debug.Log("object out of bounds: " + go.name, go);
                            }
                        }
                    }

                    Debug.Log("useGravity set for # of go's: " + trueCount);
                }
                else
                {
                    Debug.LogWarning("No GO added to tempGos list");
                }

                // The colliders are disabled whether or not any root was moved, as long as the
                // scene had rigidbodies.
                foreach (var col in colliders)
                {
                    col.enabled = false;
                }
            }
            else
            {
                Debug.LogWarning("No rigidbodies found!");
            }

            enabled = false;
        }

        /// <summary>
        /// Recomputes the shrunk bounds with the same formula each time the object is selected in
        /// the editor.
        /// </summary>
        void OnDrawGizmosSelected()
        {
            var colliders = GetComponentsInChildren<BoxCollider>();

            foreach (var col in colliders)
            {
                var bounds = col.bounds;
                bounds.min = new Vector3(bounds.min.x + InsideOffset, bounds.min.y, bounds.min.z + InsideOffset);
                bounds.max = new Vector3(bounds.max.x - InsideOffset, bounds.max.y, bounds.max.z - InsideOffset);

                Gizmos.color = Color.green;
                Gizmos.DrawWireCube(bounds.center, bounds.size);
            }
        }
    }

}
