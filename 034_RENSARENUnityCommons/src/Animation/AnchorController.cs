/*
 * Collects child transforms whose names contain "anchor_" under a parent GameObject and looks them
 * up by the lowercased text after the last "anchor_". Update must run first: it clears the map and
 * walks the hierarchy depth-first, skipping ignored objects and subtrees under a
 * DoNotIncludeChildAnchors marker. Get then reads the map and falls back to the parent's transform
 * with a warning.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.UnityCommons.CharacterControls;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
    public class AnchorController : IAnchorController
    {
        private readonly GameObject mParent;
        /// <summary>
        /// Keys are lowercased anchor names; on duplicates the first transform found in depth-first
        /// order is kept.
        /// </summary>
        private readonly Dictionary<string, Transform> mAnchorDictionary = new Dictionary<string, Transform>(new AotCompatibleComparer<string>());
        private readonly HashSet<GameObject> mIgnoredGameObjects = new HashSet<GameObject>();

        public AnchorController(GameObject parent)
        {
            mParent = parent;
        }

        public void AddIgnored(GameObject gameObject)
        {
            mIgnoredGameObjects.Add(gameObject);
        }

        public void RemoveIgnored(GameObject gameObject)
        {
            this.mIgnoredGameObjects.Remove(gameObject);
        }
        
        public void SetAll(bool enabled)
        {
            foreach (var anchor in mAnchorDictionary.Values)
            {
                if (anchor != null)
                {
                    anchor.gameObject.SetActive(enabled);
                }
            }
        }

        public void Update()
        {
            // A full rebuild, so anchors renamed, destroyed or newly ignored since the last call
            // drop out; before the first Update every lookup falls back to the parent.
            mAnchorDictionary.Clear();
            ResolveAnchorsRecursively(mParent.transform, mIgnoredGameObjects);
        }

        public Transform Get(string anchorName)
        {
            Transform returnTransform;
            // Lookup is case-insensitive because both stored keys and the query are lowercased;
            // anchorName must not be null. A null parent makes the fallback null.
            if (mAnchorDictionary.TryGetValue(anchorName.ToLower(), out returnTransform))
            {
                return returnTransform;
            }

            Debug.LogWarning(string.Format("Anchor {0} not found, returning gameobject.transform", anchorName));
            return mParent != null ? mParent.transform : null;
        }

        private void ResolveAnchorsRecursively(IEnumerable transforms, ICollection<GameObject> ignoredGameObjects)
        {
            foreach (Transform childTransform in transforms)
            {
                if (ignoredGameObjects.Contains(childTransform.gameObject))
                {
                    continue;
                }

                // GetComponentInParent also checks the node itself, so a marker on an ancestor,
                // including the parent or above, hides this node, while a node carrying its own
                // marker is still read.
                var doNotIncludeChildAnchors = childTransform.GetComponentInParent<DoNotIncludeChildAnchors>();
                if (doNotIncludeChildAnchors != null && doNotIncludeChildAnchors.transform != childTransform)
                {
                    continue;
                }

                // The match is case-sensitive on the original name. Example: "Hand_anchor_Weapon"
                // lowers to "hand_anchor_weapon", whose last "anchor_" starts at 5; removing 5 + 7
                // = 12 characters leaves the key "weapon".
                if (childTransform.name.Contains("anchor_"))
                {
                    string nameToLower = childTransform.name.ToLower();
                    int lastIndexOf = nameToLower.LastIndexOf("anchor_", System.StringComparison.Ordinal);
                    string anchorReferenceName = nameToLower.Remove(0, lastIndexOf + "anchor_".Length).ToLower();

                    if (!mAnchorDictionary.ContainsKey(anchorReferenceName))
                    {
                        mAnchorDictionary.Add(anchorReferenceName, childTransform);
                    }
                }

                // A marked node's children are not walked, so nothing below a marker reaches the
                // map.
                if (!childTransform.GetComponent<DoNotIncludeChildAnchors>())
                {
                    ResolveAnchorsRecursively(childTransform, ignoredGameObjects);
                }
            }
        }
    }
}
