using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    /// <summary>
    /// Maps anchor names to transforms, built from every object tagged "globalAnchor" in the scene
    /// plus this object itself under "anchor_empty".
    /// </summary>
    class GlobalAnchors : MonoBehaviour
    {
        private Dictionary<string, Transform> mAnchorPoints;
        /// <summary>
        /// Builds the map on first access, so calls made before Awake still see anchors.
        /// </summary>
        private Dictionary<string, Transform> AnchorPoints {
            get {
                CreateAnchorsIfNecessary();
                return mAnchorPoints;
            }
        }

        private void CreateAnchorsIfNecessary()
        {
            if (mAnchorPoints == null)
                CreateAnchors();
        }

        void Awake()
        {
            CreateAnchorsIfNecessary();
        }

        /// <summary>
        /// Anchors are collected once; objects tagged later are not picked up. Duplicate names keep
        /// the last one found.
        /// </summary>
        private void CreateAnchors()
        {
            mAnchorPoints = new Dictionary<string, Transform>();   
            mAnchorPoints.Clear();

            // Fallback entry that FindAnchor returns when no key matches the search.
            mAnchorPoints["anchor_empty"] = transform;
            foreach (GameObject anchor in GameObject.FindGameObjectsWithTag("globalAnchor"))
            {
                mAnchorPoints[anchor.name] = anchor.transform;
            }
        }

        /// <summary>
        /// Returns the transform if found or null
        /// </summary>
        public Transform GetAnchor(string name)
        {
            if (AnchorPoints.ContainsKey(name))
                return AnchorPoints[name];
            return null;
        }

        /// <summary>
        /// Finds a Transform by search similarity
        /// </summary>
        public Transform FindAnchor( string search ) 
        {
            //check for the transform name
            if (AnchorPoints.ContainsKey(search))
                return AnchorPoints[search];

            //find a suitable transform
            IEnumerable<string> results = AnchorPoints.Keys.Where(key => key.Contains(search));
            return AnchorPoints[results.DefaultIfEmpty("anchor_empty").First()];
        }

        /// <summary>
        /// Returns the closest anchor if one is found within the range otherwise Transform is null
        /// </summary>
        public Transform FindAnchorByPosition(Vector3 pos, float range)
        {
            // A range below zero never matches, so null is returned.
            Transform retVal = null;
            float dist = 0;
            float closestDist = float.PositiveInfinity;

            foreach (var result in AnchorPoints)
            {
                dist = Vector3.Distance(pos, result.Value.position);

                // The "<=" means that on equal distances the anchor met later in the iteration
                // wins.
                if( dist <= range && dist <= closestDist ) {
                    closestDist = dist;
                    retVal = result.Value;
                }
            }
            return retVal;
        }

        /// <summary>
        /// sets an anchor to parent to the target and resets transform position 
        /// returns true if the anchors position is not null
        /// </summary>
        public bool AttachToAnchor(Transform Target, string anchor)
        {
            // FindAnchor falls back to "anchor_empty", so an unmatched name attaches the target to
            // this object.
            Transform trans = FindAnchor(anchor);
            if (trans == null)
                return false;
            // Parent first, then world position and rotation, so the target snaps onto the anchor.
            Target.parent = trans;
            Target.position = trans.position;
            Target.rotation = trans.rotation;
            return true;
        }

        /// <summary>
        /// sets an anchor to parent to the target and resets transform position 
        /// returns true if the anchors position is not null
        /// </summary>
        public bool AttachToAnchor(Transform Target, string anchor, bool rotate)
        {
            Transform trans = FindAnchor(anchor);
            if (trans == null)
            {
                print("Anchor is Null!!!!");
                return false;
            }
            Target.parent = trans;
            Target.position = trans.position;
            // Zeroing the local position after parenting places the target exactly at the anchor.
            // Rotation copies the anchor's world rotation only when requested.
            Target.localPosition = Vector3.zero;
            if(rotate)
                Target.rotation = trans.rotation;

            return true;
        }
    }
}
