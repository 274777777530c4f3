/*
 * On ApplyChange, instantiates a prefab loaded from Resources under the first transform whose name
 * contains AnchorName, logging an error and stopping if either lookup fails.
 */
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SpawnPrefabOnStateChange : AnApplyOnStateBehaviour
    {
        public string AnchorName;
        public string PrefabPath;

        protected override void ApplyChange(Animator animator)
        {
            GameObject parent = animator.gameObject;
            
            // The search includes inactive children and the root object itself; Contains matches
            // substrings case-sensitively.
            Transform anchor = parent.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name.Contains(AnchorName));
            if (anchor == null)
            {
                Debug.LogError(string.Format("{0}: Could not find anchor {1} for {2}.", nameof(SpawnPrefabOnStateChange), AnchorName, parent.name));
                return;
            }

            GameObject prefab = Resources.Load<GameObject>(PrefabPath);
            if (prefab == null)
            {
                Debug.LogError(string.Format("{0}: Could not load resource at path {1}.", nameof(SpawnPrefabOnStateChange), PrefabPath));
                return;
            }
            
            // worldPositionStays false keeps the prefab's local transform relative to the anchor.
            // Every call adds another instance.
            Object.Instantiate(prefab, anchor, false);
        }
    }
}
