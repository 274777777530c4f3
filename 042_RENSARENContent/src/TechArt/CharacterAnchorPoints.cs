/*
 * Indexes a character's anchor transforms by name and places other transforms on them. Awake walks
 * the whole hierarchy once and stores every node whose name contains "anchor_", plus the
 * component's own transform under "anchor_empty". Name lookups go exact first, then by substring,
 * then to that fallback. The Global methods send the same kinds of request to a GlobalAnchors
 * component on a scene object named "globalAnchors", which is found or created lazily and cached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Content.TechArt
{

    public class CharacterAnchorPoints : MonoBehaviour
    {
        private readonly Dictionary<string, Transform> AnchorPoints = new Dictionary<string, Transform>();
        private GlobalAnchors                          globalAnchors;

        // Use this for initialization
        private void Awake()
        {
            AnchorPoints.Clear();
            // "anchor_empty" is the fallback for FindAnchor. It is registered before the walk, so
            // a descendant with that exact name replaces it.
            AnchorPoints["anchor_empty"] = transform;
            SaveAllAnchorPoints(transform);
        }

        /// <summary>
        /// Runs once per instance. It reuses an existing "globalAnchors" object's GlobalAnchors
        /// component, or creates the object and adds the component.
        /// </summary>
        public void CreateCheckGlobal()
        {
            if (globalAnchors != null)
                return;

            GameObject globalAnchorObj = GameObject.Find("globalAnchors");
            if (globalAnchorObj == null)
            {
                globalAnchorObj      = new GameObject();
                globalAnchorObj.name = "globalAnchors";
                globalAnchors        = globalAnchorObj.AddComponent<GlobalAnchors>();
            }
            else
            {
                globalAnchors = globalAnchorObj.GetComponent<GlobalAnchors>();
            }
        }

        /// <summary>
        /// Exact-name lookup only. Returns null when the name is absent, unlike FindAnchor.
        /// </summary>
        public Transform GetAnchor(string name)
        {
            if (AnchorPoints.ContainsKey(name))
                return AnchorPoints[name];
            return null;
        }

        public Transform FindGlobalAnchor(string search)
        {
            if (globalAnchors == null)
                CreateCheckGlobal();

            return globalAnchors.FindAnchor(search);
        }

        public Transform FindAnchor(string search)
        {
            if (search != null && AnchorPoints.ContainsKey(search))
                return AnchorPoints[search];
            // A partial match returns the first key that contains the search text. Dictionary key
            // order is not specified, so if several keys match, which one is chosen is not
            // defined.
            var matchingKeys = from key in AnchorPoints.Keys where key.Contains(search) select key;
            // With no match, DefaultIfEmpty supplies "anchor_empty". An unknown name therefore
            // resolves to the fallback transform instead of null.
            return AnchorPoints[matchingKeys.DefaultIfEmpty("anchor_empty").First()];
        }

        public Transform FindGlobalAnchorByPosition(Vector3 pos, float range)
        {
            if (globalAnchors == null)
                CreateCheckGlobal();

            return globalAnchors.FindAnchorByPosition(pos, range);
        }

        /// <summary>
        /// Returns the nearest stored anchor within range, or null if none is that close. With
        /// range 1 and anchors at 0.5 and 0.8, the 0.5 one wins.
        /// </summary>
        public Transform FindAnchorByPosition(Vector3 pos, float range)
        {
            Transform result = null;
            float     distance;
            float     minDistance = float.PositiveInfinity;

            foreach (var element in AnchorPoints)
            {
                distance = Vector3.Distance(pos, element.Value.position);
                if (distance <= range)
                {
                    // The comparison is <=, so when distances are equal the entry seen later
                    // replaces the earlier one.
                    if (distance <= minDistance)
                    {
                        minDistance = distance;
                        result      = element.Value;
                    }
                }
            }

            return result;
        }

        private void SaveAllAnchorPoints(Transform node)
        {
            // Matching is by substring, so "left_anchor_hand" counts too. If two nodes share a
            // name, the one visited later in this depth-first walk wins.
            if (node.name.Contains("anchor_"))
            {
                string key = node.name; 
                AnchorPoints[key] = node;
            }
            if (node.childCount > 0)
            {
                foreach (Transform child in node)
                {
                    SaveAllAnchorPoints(child);
                }
            }
        }

        /// <summary>
        /// Parents Target to the anchor and copies the anchor's world position and rotation.
        /// </summary>
        public bool AttachToAnchor(Transform Target, string anchor)
        {
            var anchorObj = FindAnchor(anchor);
            if (anchorObj == null)
                return false;
            Target.parent   = anchorObj;
            Target.position = anchorObj.position;
            Target.rotation = anchorObj.rotation;
            return true;
        }

        public bool AttachToAnchor(Transform Target, string anchor, bool rotate, Vector3 positionOffset)
        {
            var anchorObj = FindAnchor(anchor);
            if (anchorObj == null)
            {
                Logger.Error("Anchor {0} not found.", anchor);
                return false;
            }

            Target.parent           = anchorObj;
            Target.position         = anchorObj.position;
            // Setting localPosition after parenting means the offset is measured in the anchor's
            // local space. An offset of (0, 0, 0.2) sits 0.2 along the anchor's forward axis. When
            // rotate is false, Target keeps its world rotation.
            Target.localPosition    = positionOffset;
            if (rotate)
                Target.rotation = anchorObj.rotation;
            return true;
        }

        public bool AttachToGlobalAnchor(Transform Target, string anchor, bool rotate)
        {
            if (globalAnchors == null)
                CreateCheckGlobal();
            return globalAnchors.AttachToAnchor(Target, anchor, rotate);
        }

        public bool AlignWithAnchor(Transform Target, string anchor)
        {
            var anchorObj = FindAnchor(anchor);
            if (anchorObj == null)
                return false;
            Target.position = anchorObj.position;
            Target.rotation = anchorObj.rotation;
            return true;
        }

        public bool AlignWithAnchor(Transform Target, string anchor, bool rotate, Vector3 positionOffset)
        {
            var anchorObj = FindAnchor(anchor);
            if (anchorObj == null)
                return false;
            // Unlike AttachToAnchor, the offset here is added in world space and Target is not
            // parented, so it will not follow the anchor afterwards.
            Target.position = anchorObj.position + positionOffset;
            if (rotate)
                Target.rotation = anchorObj.rotation;
            return true;
        }
    }
}
