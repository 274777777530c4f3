/*
 * Collects anchor transforms beneath this object in Awake, then lets callers list anchor names and
 * get or place one GameObject per anchor by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace RENSAREN.Content.CharacterCreation.Gear
{
    public class GearBehaviour : MonoBehaviour, IEnumerable<string>
    {
        /// <summary>
        /// Keyed by transform name; Dictionary.Add throws if two anchors share a name.
        /// </summary>
        private readonly Dictionary<string, Transform> mAnchorPoints = new Dictionary<string, Transform>();
        
        private void Awake()
        {
            foreach (Transform lnode in transform)
                FindAnchors(lnode);
        }

        /// <summary>
        /// Only leaf nodes whose name contains "anchor" are recorded; any node with children is
        /// searched further instead.
        /// </summary>
        private void FindAnchors(Transform currNode)
        {
            if (currNode.childCount == 0 && currNode.name.Contains("anchor"))
                mAnchorPoints.Add(currNode.name, currNode);

            else
            {
                foreach (Transform lNode in currNode)
                    FindAnchors(lNode);
            }
        }

        #region IEnumerable<string> members

        public IEnumerator<string> GetEnumerator()
        {
            return mAnchorPoints.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// An unknown name throws KeyNotFoundException. Get returns the anchor's first child, or
        /// null if it has none.
        /// </summary>
        public GameObject this[String anchorName]
        {
            get
            {
                if (mAnchorPoints[anchorName].childCount == 0)
                    return null;

                return mAnchorPoints[anchorName].GetChild(0).gameObject;
            }
            set
            {
                // An existing first child is moved to the scene root, and value is parented at
                // zero local position and identity rotation.
                if (mAnchorPoints[anchorName].childCount != 0)
                    mAnchorPoints[anchorName].GetChild(0).parent = null;

                value.transform.parent = mAnchorPoints[anchorName];

                value.transform.localPosition = Vector3.zero;
                value.transform.localRotation = Quaternion.identity;

            }
        }
    }
}
