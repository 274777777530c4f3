/*
 * Pools prefab GameObjects used as timelines. Initialize pre-creates Min instances from
 * PrefabPath, and Get hands out the first available one. Free returns a timeline's GameObject to
 * the pool only if the pool knows it, either from Initialize or from SetKnown.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Client.Visualization {
    public class TimeLinePool {
        private List<GameObject> mTimeLines;
        private List<GameObject> mKnownObjects;
        public string PrefabPath { get; set; }
        public int Min { get; set; }

        public int Count {
            // Counts only the objects currently available, not all known ones.
            get { return mTimeLines.Count; }
        }

        public TimeLinePool() {
            mTimeLines = new List<GameObject>();
            mKnownObjects = new List<GameObject>();
        }

        public GameObject Get() {
            if (mTimeLines.Count == 0) {
                // An empty pool returns null instead of creating a new object.
                return null;
            }

            var go = mTimeLines.First();
            mTimeLines.Remove(go);
            return go;
        }

        public bool Free(ITimeline timeLine) {
            var go = timeLine.Get<GameObject>();

            if (mKnownObjects.Contains(go)) {
                mTimeLines.Add(go);

                return true;
            }

            return false;
        }

        public void Initialize(System.Func<string, GameObject> createTimelineObject) {
            // Min and PrefabPath must be set before this call; a Min of zero or less creates
            // nothing.
            for (var i = 0; i < Min; i++) {
                GameObject go = createTimelineObject(PrefabPath);
                mTimeLines.Add(go);
                mKnownObjects.Add(go);
            }
        }

        public void SetKnown(GameObject instance) {
            if (mKnownObjects.Contains(instance)) {
                return;
            }

            mKnownObjects.Add(instance);
        }
    }
}
