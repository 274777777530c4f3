/*
 * Measures frame rate and shows it as a colored button at the top of the screen. Update averages
 * per-frame rates over windows of UpdateInterval seconds and passes each average to
 * PerformanceStatistics, which tracks the current, lowest and highest values. Pressing the button
 * makes CreateSnapshot freeze those values, log memory use for five asset types and keep the
 * result in a bounded queue. OnGUI draws the queued snapshots newest first below the button.
 * Update and OnGUI both use the statistics object that Start creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    [UsedImplicitly]
    public class FpsDisplay : MonoBehaviour
    {
        /// <summary>
        /// Window length in seconds of scaled game time, because it is counted down with
        /// Time.deltaTime.
        /// </summary>
        [UsedImplicitly] public float UpdateInterval = 0.5f;
        /// <summary>
        /// Read only once in Start, so changing it later has no effect on the queue size.
        /// </summary>
        [UsedImplicitly] public int MaxSnapshots = 2;

        private PerformanceStatistics mStatistics;
        private float mAccumulatedFrames;
        private int mFrames;
        private float mTimeleft;

        [UsedImplicitly]
        private void Start()
        {
            mStatistics = new PerformanceStatistics(MaxSnapshots);
            mTimeleft = UpdateInterval;
        }

        [UsedImplicitly]
        private void Update()
        {
            mTimeleft -= Time.deltaTime;
            // Time.deltaTime is scaled by timeScale, so dividing timeScale by it gives real frames
            // per second: at timeScale 0.5 and a real 1/60 s frame, deltaTime is 1/120 and
            // 0.5/(1/120) = 60.
            mAccumulatedFrames += (Time.timeScale)/Time.deltaTime;
            ++mFrames;

            // Keep accumulating until the window has run out.
            if (mTimeleft > 0.0) return;

            // Plain mean of the per-frame rates: two frames at 50 and 70 give 60.
            mStatistics.UpdateFPS(mAccumulatedFrames/mFrames);

            // Restarts the full interval, dropping any overshoot past zero.
            mTimeleft = UpdateInterval;
            mAccumulatedFrames = 0f;
            mFrames = 0;
        }

        private class SnapShot
        {
            private float fps;
            private float minFps;
            private float maxFps;

            public float FPS
            {
                get { return fps; }
                set { fps = value; }
            }
            public float MinFPS
            {
                get { return minFps; }
                set { minFps = value; }
            }
            public float MaxFPS
            {
                get { return maxFps; }
                set { maxFps = value; }
            }

            /// <summary>
            /// Filled once per asset type by CalculateFootprintForType with a ready-formatted
            /// summary line.
            /// </summary>
            public readonly Dictionary<Type, String> MemoryFootprint = new Dictionary<Type, String>(new AotCompatibleComparer<Type>());

            public SnapShot()
            {
                // Starting at float.MaxValue lets the first Mathf.Min in UpdateFPS take the first
                // reading; MaxFPS starts at 0 for the same reason.
                MinFPS = float.MaxValue;
            }
        }

        private class PerformanceStatistics
        {
            private readonly Queue<SnapShot> mSnapShots = new Queue<SnapShot>();
            private readonly int mMaxSnapShots;
            private SnapShot current;

            public SnapShot Current
            {
                get { return current; }
                private set { current = value; }
            }

            public PerformanceStatistics(int maxSnapShots)
            {
                mMaxSnapShots = maxSnapShots;
                Current = new SnapShot();
            }

            public void UpdateFPS(float fps)
            {
                Current.MinFPS = Mathf.Min(fps, Current.MinFPS);
                Current.MaxFPS = Mathf.Max(fps, Current.MaxFPS);
                Current.FPS = fps;
            }

            /// <summary>
            /// Swaps in a fresh SnapShot, so min and max start over from the next reading.
            /// </summary>
            public void CreateSnapshot()
            {
                var snapShot = Current;
                Current = new SnapShot();
                // Evicts the oldest snapshot at capacity: with MaxSnapshots 2, the third snapshot
                // pushes out the first.
                if (mSnapShots.Count >= mMaxSnapShots) mSnapShots.Dequeue();
                mSnapShots.Enqueue(snapShot);

                // Each snapshot is new here, so every type key is added to its dictionary exactly
                // once.
                CalculateFootprintForType(snapShot, typeof(Texture));
                CalculateFootprintForType(snapShot, typeof(Animator));
                CalculateFootprintForType(snapShot, typeof(Material));
                CalculateFootprintForType(snapShot, typeof(Mesh));
                CalculateFootprintForType(snapShot, typeof(GameObject));
            }

            private static void CalculateFootprintForType(SnapShot snapShot, Type type)
            {
                // Resources.FindObjectsOfTypeAll also returns loaded assets and inactive objects,
                // not just scene objects; they are sorted by runtime size in bytes, largest first.
                var orderedObjects = Resources.FindObjectsOfTypeAll(type).OrderByDescendingAotCompatible(o => Profiler.GetRuntimeMemorySize(o)).ToArray();
                Logger.Info(string.Join("\n", orderedObjects.Select(o => String.Format("type: '{0}', name: '{1}' : {2:n}KB", type.Name, o.name, Profiler.GetRuntimeMemorySize(o)/1024f)).ToArray()));
                var sum = orderedObjects.SumAotCompatible(t => Profiler.GetRuntimeMemorySize(t));
                // Bytes become KB by dividing by 1024: 12 textures totalling 2097152 bytes read
                // "Texture[12]: 2,048.00KB".
                snapShot.MemoryFootprint.Add(type, String.Format("{0}[{1}]: {2:n}KB", type.Name, orderedObjects.Length, sum/1024f));
            }

            public IEnumerable<SnapShot> SnapShots
            {
                get { return mSnapShots; }
            }
        }

        [UsedImplicitly]
        private void OnGUI()
        {
            var scoreText = new StringBuilder();
            scoreText.AppendLine(String.Format("FPS: {0:F1}\n[{1:F1}-{2:F1}]", mStatistics.Current.FPS, mStatistics.Current.MinFPS, mStatistics.Current.MaxFPS));
            scoreText.AppendLine("> Create Snapshot <");

            using (new GUIColor(GetColor(mStatistics.Current.FPS)))
            {
                // The button is 150 px wide, so x = width/2 - 75 centers it.
                if (GUI.Button(new Rect(Screen.width/2 - 75, 5, 150, 75), scoreText.ToString()))
                    mStatistics.CreateSnapshot();
                
            }

            var snapShotCount = 0;
            // Reversing the queue lists the newest snapshot first.
            foreach (var snapShot in mStatistics.SnapShots.Reverse())
            {
                var content = new StringBuilder();
                // The arguments are reordered so the line reads min:current:max.
                content.AppendLine(String.Format("FPS: {1:F1}:{0:F1}:{2:F1}", snapShot.FPS, snapShot.MinFPS, snapShot.MaxFPS));

                foreach (var memoryFootprint in snapShot.MemoryFootprint)
                    content.AppendLine(memoryFootprint.Value);

                using (new GUIColor(GetColor(snapShot.FPS)))
                {
                    // Each label is 110 px tall and they stack down from y = 80, so the second
                    // starts at 190.
                    GUI.Label(new Rect(Screen.width/2-100, 80 + 110*snapShotCount, 200, 110), content.ToString(), new GUIStyle(GUI.skin.button));
                }
                ++snapShotCount;
            }
        }

        /// <summary>
        /// The checks run in order of increasing severity and later ones override earlier ones: 25
        /// becomes white, then yellow; 60 and above stays green.
        /// </summary>
        private static Color GetColor(float fps)
        {
            var guiColor = Color.green;

            if (fps < 60)
                guiColor = Color.white;

            if (fps < 30)
                guiColor = Color.yellow;

            if (fps < 10)
                guiColor = Color.red;

            return guiColor;
        }

        /// <summary>
        /// Swaps GUI.backgroundColor and restores it on Dispose, so a using block limits the color
        /// to the controls drawn inside it.
        /// </summary>
        private class GUIColor : IDisposable
        {
            private readonly Color mOldColor;

            public GUIColor(Color color)
            {
                mOldColor = GUI.backgroundColor;
                GUI.backgroundColor = color;
            }

            public void Dispose()
            {
                GUI.backgroundColor = mOldColor;
            }
        }
    }
}
