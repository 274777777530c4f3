/*
 * Wraps one instantiated marker prefab whose object is active only while both Enabled and Visible
 * are true; setting either property recomputes that. New markers start inactive, so one stays
 * hidden until both flags are set.
 */
using RENSAREN.UnityCommons.ResourceLoading;
using System;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    internal class ObjectMarker
    {
        private readonly GameObject mGameObject;
        private bool mEnabled;
        private bool mVisible;

        public bool Visible
        {
            set
            {
                mVisible = value;
                UpdateVisibility();
            }
            get
            {
                return mVisible;
            }
        }

        public bool Enabled
        {
            set
            {
                mEnabled = value;
                UpdateVisibility();
            }
            get
            {
                return mEnabled;
            }
        }

        private ObjectMarker(GameObject gameObject)
        {
            mGameObject = gameObject;
        }

        /// <summary>
        /// Loads the prefab, parents the copy to the given transform and places it at the local
        /// offset; the offset replaces the world-origin position set just before.
        /// </summary>
        public static ObjectMarker Create(Transform parent, string prefab, Vector3 offset)
        {
            var loader = new LocalResourceLoader();
            var markerPrefab = loader.LoadResource<GameObject>(prefab);
            var marker = UnityEngine.Object.Instantiate(markerPrefab);
            marker.transform.parent = parent;
            marker.transform.position = new Vector3(0, 0, 0);
            marker.transform.localPosition = offset;
            marker.SetActive(false);
            return new ObjectMarker(marker);
        }

        private void UpdateVisibility()
        {
            // Unity's overloaded == also treats a destroyed object as null, so a marker whose
            // object was destroyed along with its parent is ignored.
            if (mGameObject == null)
                return;
            mGameObject.SetActive(mEnabled && mVisible);
        }

        public void UpdatePrefab() { }
    }
}
