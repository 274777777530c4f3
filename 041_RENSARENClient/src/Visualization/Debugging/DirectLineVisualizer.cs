/*
 * Draws a polyline through a sequence of world points, using the LineRenderer of an object that
 * the prefab factory creates at construction. SetColor only stores the color, which reaches the
 * renderer's material the next time Show runs. Dispose deactivates and destroys the created
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Visualization.Picker;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class DirectLineVisualizer : IDisposable
    {
        private Color mColor;
        private GameObject mGameObject;
        private LineRenderer mLineRenderer;
        private GameObject mPrefab;
        private readonly IPrefabFactory mPrefabFactory;
        private readonly string mPrefabPath;


        public DirectLineVisualizer(IPrefabFactory factory, string prefabPath)
        {
            mPrefabPath = prefabPath;
            mPrefabFactory = factory;
            mGameObject = GetPrefab();
            mColor = Color.white;
            mLineRenderer = mGameObject.GetComponent<LineRenderer>();
        }

        public void Dispose()
        {
            if (mGameObject != null)
            {
                mGameObject.SetActive(false);
                UnityEngine.Object.Destroy(mGameObject);
            }
        }

        public void SetColor(Color color)
        {
            mColor = color;
        }

        public Color GetColor()
        {
            return mColor;
        }

        public void Show(IEnumerable<Vector3> path)
        {
            if (path.Any())
            {
                // The renderer's transform is moved to the first point. An empty path leaves the
                // transform where it is and ends with zero positions.
                mLineRenderer.transform.position = path.ElementAt(0);
            }

            mLineRenderer.material.color = mColor;
            int i = 0;
            // The path is enumerated several times (Any, ElementAt, Count and foreach), so it must
            // yield the same points on every pass.
            mLineRenderer.positionCount = path.Count();

            foreach (Vector3 point in path)
            {
                mLineRenderer.SetPosition(i, point);
                i++;
            }
        }

        private GameObject GetPrefab()
        {
            mPrefab = mPrefabFactory.CreateGameObjectFromPrefab(mPrefabPath);
            return mPrefab;
        }
    }
}
