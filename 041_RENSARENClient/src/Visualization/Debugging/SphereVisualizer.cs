/*
 * Places a sphere from a prefab at a given position, scales it by a radius, and lets the prefab's
 * Fader report when the sphere has faded out. The constructor creates the object through the
 * prefab factory, so the prefab must carry a Fader. Dispose hides and destroys the object.
 */
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using System;
using UnityEngine;
using Vector3 = RENSAREN.Core.Compatibility.Math.Vector3D;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class SphereVisualizer : IDisposable
    {
        private readonly Fader mFader;

        private GameObject mGameObject;

        private GameObject mPrefab;

        private readonly IPrefabFactory mPrefabFactory;

        private readonly string mPrefabPath;

        private readonly float mRadius;

        public SphereVisualizer(IPrefabFactory factory, string prefabPath, float radius, Vector3 position,
            Action finishedCallback)
        {
            mRadius = radius;
            mPrefabPath = prefabPath;
            mPrefabFactory = factory;
            mGameObject = GetPrefab();
            // This multiplies the prefab's own scale, so a prefab at scale 0.5 with radius 4 ends
            // up at scale 2.
            mGameObject.transform.localScale *= radius;
            // Copies the engine-neutral vector into a Unity vector one component at a time.
            mGameObject.transform.position = new UnityEngine.Vector3(position.X, position.Y, position.Z);
            mFader = mGameObject.GetComponent<Fader>();
            mFader.SetCallback(finishedCallback);
        }

        public void Dispose()
        {
            if (mGameObject != null)
            {
                mGameObject.SetActive(false);
                UnityEngine.Object.Destroy(mGameObject);
            }
        }

        private GameObject GetPrefab()
        {
            mPrefab = mPrefabFactory.CreateGameObjectFromPrefab(mPrefabPath);
            return mPrefab;
        }
    }
}
