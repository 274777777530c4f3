/*
 * Instantiates prefabs by resource path and caches each loaded prefab, so a path is loaded from
 * resources only once. Every new instance is parented under one shared root object. The root is
 * created lazily under the given name and is built again after Clear destroys it. A null path, or
 * a path that fails to load, yields a visible sphere placeholder instead of failing, so a missing
 * asset shows up in the scene.
 */
using System.Collections.Generic;
using Dalvevio.Unity.ResourceLoading;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    [IgnoreForCoverage]
    public class PrefabFactory : Interfaces.Visualization.Picker.IPrefabFactory, IPrefabFactory
    {
        private readonly IDictionary<string, GameObject> mPrefabCache;
        private readonly string mRootObjectName;
        private Transform mRoot;

        public PrefabFactory(string rootObjectName)
        {
            mRootObjectName = rootObjectName;
            mPrefabCache = new Dictionary<string, GameObject>();
        }

        private Transform Root
        {
            get
            {
                // Uses Unity's object truth test, which is false both before the first access and
                // once the root object has been destroyed.
                if (!mRoot)
                {
                    mRoot = new GameObject(mRootObjectName).transform;
                }
                return mRoot;
            }
        }

        public GameObject CreateGameObjectFromPrefab(string prefabPath)
        {
            if (prefabPath == null)
            {
                Logger.Error("Prefabpath is null. {0}", System.Environment.StackTrace);
                return CreateErrorPrefab("NULL OBJECT");
            }

            // A failed load caches the placeholder under that path, so later requests for the same
            // path clone the placeholder without trying the load again.
            if (mPrefabCache.ContainsKey(prefabPath) == false)
            {
                var prefab = UnityResources.Instance.Load<GameObject>(prefabPath) ?? CreateErrorPrefab(prefabPath);
                mPrefabCache.Add(prefabPath, prefab);
            }

            GameObject newInstance = Object.Instantiate(mPrefabCache[prefabPath]);
            newInstance.transform.parent = Root;
            return newInstance;
        }

        /// <summary>
        /// Every instance hangs under the root, so destroying the root removes them all; the next
        /// instance makes a new root.
        /// </summary>
        public void Clear()
        {
            if (mRoot)
            {
                Object.Destroy(mRoot.gameObject);
            }
            // Destroy is deferred to the end of the frame, so the reference is dropped here to
            // make the next Root access build a fresh root at once.
            mRoot = null;
        }

        private GameObject CreateErrorPrefab([CanBeNull] string name)
        {
            var error = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            error.name = string.Format("THIS IS AN ERROR PLACEHOLDER FOR: {0}", name);
            error.renderer.material = null;
            error.transform.localScale = new Vector3(2f, 2f, 2f);
            return error;
        }
    }
}
