/*
 * Snapshots the renderers, colliders, rigidbodies and animators under a root GameObject, including
 * inactive ones and excluding objects tagged "IgnoreInScript". Update re-scans and then raises
 * Updated, so listeners such as CharacterOutline see the new arrays. The enumerable properties
 * skip components destroyed since the last scan.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = System.Object;

namespace RENSAREN.UnityCommons.Animation
{
    public class UnityComponentCollection : IUnityComponentCollection
    {
        private readonly GameObject mRoot;

        private Animator[] mAnimators;
        private Collider[] mColliders;
        private string[] mRendererNames;
        private Renderer[] mRenderers;
        private Rigidbody[] mRigidbodies;
        private UpdateFinalIKComponents mUpdateFinalIkComponent;

        public event Action Updated;
        
        public IEnumerable<Renderer> Renderers
        {
            // Unity's overloaded null check treats destroyed components as null. The filter is
            // lazy and runs on every enumeration.
            get { return mRenderers.Where(r => r != null); }
        }

        public IEnumerable<Collider> Colliders
        {
            get { return mColliders.Where(c => c != null); }
        }

        public IEnumerable<Rigidbody> Rigidbodies
        {
            get { return mRigidbodies.Where(r => r != null); }
        }
        public IEnumerable<Animator> Animators
        {
            get { return mAnimators.Where(a => a != null); }
        }

        /// <summary>
        /// Not filtered, so it stays index-aligned with the last scan. The internal array is
        /// returned directly.
        /// </summary>
        public String[] RendererNames
        {
            get { return mRendererNames; }
        }

        public UpdateFinalIKComponents UpdateFinalIkComponent
        {
            get { return mUpdateFinalIkComponent; }
        }

        public UnityComponentCollection(GameObject root)
        {
            mRoot = root;
            // Filling the arrays here keeps the properties non-null; no handler can be attached
            // yet, so this first scan raises nothing.
            Update();
        }

        public void Update()
        {
            // Only objects carrying the tag themselves are excluded; their untagged children are
            // still collected.
            mRenderers = mRoot.GetComponentsInChildren<Renderer>(true).Where(r => !r.gameObject.CompareTag("IgnoreInScript")).ToArray();
            mRendererNames = mRenderers.Select(r => r.name).ToArray();
            mColliders = mRoot.GetComponentsInChildren<Collider>(true).Where(r => !r.gameObject.CompareTag("IgnoreInScript")).ToArray();
            mRigidbodies = mRoot.GetComponentsInChildren<Rigidbody>(true).Where(r => !r.gameObject.CompareTag("IgnoreInScript")).ToArray();
            mAnimators = mRoot.GetComponentsInChildren<Animator>(true).Where(r => !r.gameObject.CompareTag("IgnoreInScript")).ToArray();
            // First match in the hierarchy, or null when there is none.
            mUpdateFinalIkComponent = mRoot.GetComponentInChildren<UpdateFinalIKComponents>(true);

            if (Updated != null)
            {
                Updated();
            }
        }
    }
}
