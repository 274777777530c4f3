/*
 * Wraps a GameObject as a node in a tree of attached objects. Leaf transforms whose names contain
 * "anchor_" are registered as named anchor points, and a "_anchor_generic" child holds attachments
 * that name no anchor. Children are parented at an anchor through the string indexer, which
 * records them by identifier. AttachTo and Detach go through the parent's indexer and remember the
 * parent. Dispose detaches this node, disposes its recorded children and destroys the GameObject.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public class Attachable : IAttachable
    {
        private readonly Transform mGenericContainer;
        private bool mDisposed;
        /// <summary>
        /// Keys are the node name from "anchor_" onward, as produced by RemoveUnusedPrefix.
        /// </summary>
        private readonly Dictionary<string, Transform> mAnchorPoints = new Dictionary<string, Transform> ();
        /// <summary>
        /// Only anchor-based attachments are recorded here; generic ones attached with a null key
        /// are not.
        /// </summary>
        private readonly Dictionary<string, IAttachable> mAttachments = new Dictionary<string, IAttachable> ();
        private readonly GameObject mGameObject;
        private readonly string mAnchorIdentifier;
        private IAttachable mAttachedTo;

        public Attachable (GameObject gameObject, string anchorIdentifier)
        {
            mGameObject = gameObject;
            mAnchorIdentifier = anchorIdentifier;

            // Scanning happens before the generic container exists, so "_anchor_generic", a leaf
            // whose name contains "anchor_", stays out of this first scan. A later ScanAnchors
            // will register it as "anchor_generic".
            ScanAnchors ();

            mGenericContainer = new GameObject ("_anchor_generic").transform;
            mGenericContainer.parent = mGameObject.transform;
            mGenericContainer.localPosition = Vector3.zero;
            mGenericContainer.localRotation = Quaternion.identity;
        }

        private void FindAnchors (Transform node)
        {
            // Only leaves count. A node with an anchor name but with children is searched further
            // and not registered. With duplicate names, the last one found wins.
            if (node.childCount == 0 && node.name.Contains ("anchor_"))
            {
                string name = RemoveUnusedPrefix (node.name);
                mAnchorPoints [name] = node;
            }
            else
            {
                foreach (Transform subNode in node)
                {
                    FindAnchors (subNode);
                }
            }
        }

        private static string RemoveUnusedPrefix (string nodeName)
        {
            // Example: "Bip01_anchor_Hand" gives "anchor_Hand". Callers pass only names containing
            // lowercase "anchor_", so the index is never -1.
            int cutPosition = nodeName.IndexOf ("anchor_", StringComparison.InvariantCultureIgnoreCase);
            string nameEnd = nodeName.Substring (cutPosition, nodeName.Length - cutPosition);
            return nameEnd;
        }

        public GameObject GameObject
        {
            get { return mGameObject; }
        }

        public string TargetAnchor
        {
            get { return mAnchorIdentifier; }
        }

        public Transform GenericContainer
        {
            get { return mGenericContainer; }
        }

        public void TransferAnchorPoints (IAttachable target)
        {
            // Anchors without a recorded attachment are cloned under the target. Each attached
            // child then forwards its own anchors recursively. Finally the target rescans, so the
            // clones become usable anchors there.
            mAnchorPoints
                    .Values
                    .Where (t => !mAttachments.ContainsKey (t.name))
                    .Apply (a => CloneAnchor (a, target.GameObject.transform));

            mAttachments
                    .Values
                    .Apply (a => a.TransferAnchorPoints (target));

            target.ScanAnchors ();
        }

        #region IAttachable overrides

        public IAttachable this [string anchorIdentifier]
        {
            get { return mAttachments [anchorIdentifier]; }
            set
            {
                // A null identifier parents the value under the generic container without
                // recording it, so the getter cannot return it later.
                if (anchorIdentifier == null)
                {
                    AttachGenericToTransform (mGenericContainer, value);
                }
                else
                {
                    AttachToAnchor (value, anchorIdentifier);
                }
            }
        }

        private void AttachToAnchor (IAttachable attachable, string identifier)
        {
            // Replacing an anchor's attachment unparents the previous object first. Setting null
            // just clears the slot.
            if (mAttachments.ContainsKey (identifier))
            {
                mAttachments [identifier].GameObject.transform.parent = null;
                mAttachments.Remove (identifier);
            }

            mAttachments.Remove (identifier);

            if (attachable != null)
            {
                // Throws KeyNotFoundException if the identifier is not a scanned anchor, after any
                // previous attachment has already been removed.
                AttachGenericToTransform (mAnchorPoints [identifier], attachable);
                mAttachments [identifier] = attachable;
            }
        }


        private void AttachGenericToTransform (Transform parent, IAttachable attachable)
        {
            var go = attachable.GameObject;
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }

        public void AttachTo (IAttachable target)
        {
            // Leaves any previous parent first, through that parent's indexer, so the old slot is
            // cleared and the object is unparented.
            if (mAttachedTo != null)
            {
                mAttachedTo [mAnchorIdentifier] = null;
            }

            // The target enumerates its anchor names, so this checks that it has an anchor with
            // this object's identifier. On failure it logs and returns without attaching.
            if (!target.ContainsAotCompatible (mAnchorIdentifier))
            {
                Logger.Error ("Tried to attach to non existing Anchor {0}", mAnchorIdentifier);
                return;
            }

            target [mAnchorIdentifier] = this;
            mAttachedTo = target;
        }

        public void Detach ()
        {
            if (mAttachedTo != null)
            {
                mAttachedTo [mAnchorIdentifier] = null;
            }

            mAttachedTo = null;
        }

        private void CloneAnchor (Transform anchor, Transform root)
        {
            var newAnchor = new GameObject (anchor.name).transform;

            newAnchor.position = mGameObject.transform.InverseTransformPoint (anchor.position);
            newAnchor.localRotation = Quaternion.Inverse (mGameObject.transform.localRotation) * anchor.rotation;

            // The clone goes under the target node named like the anchor's original parent, or
            // under the target root when no name matches.
            newAnchor.parent = root.GetComponentsInChildren<Transform> ()
                                   .FirstOrDefaultAotCompatible (t => anchor.parent.name == t.name) ?? root;
        }

        public void ScanAnchors ()
        {
            // Cleared first so anchors that no longer exist do not linger after a rescan.
            mAnchorPoints.Clear ();
            FindAnchors (mGameObject.transform);
        }

        public void Dispose ()
        {
           
            // The flag makes repeated Dispose calls do nothing.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            Detach ();
            // Each child's Dispose detaches it through this object's indexer, which removes
            // entries from mAttachments. The ToList snapshot keeps that removal from breaking the
            // enumeration.
            mAttachments.Values.ToList ().Apply (a => a.Dispose ());
            mAttachments.Clear ();

            mGameObject.active = false;
            // The second argument allows destroying assets as well, and the destruction happens
            // immediately rather than at the end of the frame.
            UnityEngine.GameObject.DestroyImmediate(mGameObject, true);
        }

        #endregion

        public Transform GetAnchorTransform (string anchorName)
        {
            // Throws for names that are not in the current scan.
            return mAnchorPoints [anchorName];
        }

        public IEnumerator<string> GetEnumerator ()
        {
            // Enumerates anchor names, which is what AttachTo searches when checking a target.
            return mAnchorPoints.Keys.GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}
