/*
 * Shows an on-screen FPS button and, below it, timed snapshots of frame rate and memory use.
 * Update averages the instantaneous frame rate over UpdateInterval seconds and feeds the average
 * into PerformanceStatistics, which tracks the current value and its minimum and maximum. Clicking
 * the button freezes those figures into a snapshot with per-type memory sizes; each snapshot stays
 * listed for about 15 seconds of real time. OnGUI draws the current figures and the snapshots
 * newest first, each tinted by its frame rate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.Profiling;
using Color = UnityEngine.Color;
using Profiler = UnityEngine.Profiling.Profiler;

namespace RENSAREN.UnityCommons.Visualization
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class FpsDisplay : MonoBehaviour
    {
        [UsedImplicitly]
        public int MaxSnapshots = 2;

        [UsedImplicitly]
        public float UpdateInterval = 0.5f;

        private float mAccumulatedFrames;
        private int mFrames;
        private PerformanceStatistics mStatistics;
        private float mTimeleft;

        [UsedImplicitly]
        private void Start()
        {
            mStatistics = new PerformanceStatistics();
            mTimeleft = UpdateInterval;
        }

        [UsedImplicitly]
        private void Update()
        {
            mTimeleft -= Time.deltaTime;
            // Each frame adds timeScale/deltaTime. With timeScale 1 and 30 frames of 1/60 s over
            // 0.5 s, the sum is 1800 and the average 60. A timeScale of 0 reads as 0 FPS.
            mAccumulatedFrames += Time.timeScale/Time.deltaTime;
            ++mFrames;

            // Statistics change only once per interval; in between, frames just accumulate.
            if (mTimeleft > 0.0)
                return;

            mStatistics.UpdateStatistics(mAccumulatedFrames/mFrames);

            mTimeleft = UpdateInterval;
            mAccumulatedFrames = 0.0f;
            mFrames = 0;
        }

        /// <summary>
        /// Below 10 is red, 10 to under 30 yellow, 30 to under 60 white, and 60 or more green.
        /// </summary>
        private static Color GetColor(float fps)
        {
            var color = Color.green;
            if (fps < 10)
            {
                color = Color.red;
            }
            else if (fps < 30)
            {
                color = Color.yellow;
            }
            else if (fps < 60)
            {
                color = Color.white;
            }
            return color;
        }

        [UsedImplicitly]
        private void OnGUI()
        {
            var fpsText = new StringBuilder();
            fpsText.AppendLine($"FPS: {mStatistics.Current.FPS:F1}\n[{mStatistics.Current.MinFPS:F1}-{mStatistics.Current.MaxFPS:F1}]");
            using (new GUIBackgroundColor(GetColor(mStatistics.Current.FPS)))
            {
                // A 150-wide box centred horizontally, 5 pixels from the top and 50 high.
                var rectangle = new Rect(Screen.width/2 - 75, 5, 150, 50);
                if (GUI.Button(rectangle, fpsText.ToString()))
                {
                    mStatistics.CreateSnapshot();
                }
            }

            var offset = 0;
            // Reversing the queue puts the newest snapshot first.
            foreach (var snapshot in mStatistics.SnapShots.Reverse())
            {
                var snapShotText = new StringBuilder();
                snapShotText.AppendLine($"FPS: {snapshot.MinFPS:F1}:{snapshot.FPS:F1}:{snapshot.MaxFPS:F1}");
                foreach (var kvp in snapshot.MemoryFootprint)
                {
                    snapShotText.AppendLine(kvp.Value);
                }
                using (new GUIBackgroundColor(GetColor(snapshot.FPS)))
                {
                    // Labels are 110 high and stacked from y=55, just under the button that ends
                    // at y=55.
                    var rectangle = new Rect(Screen.width/2 - 100, 110*offset + 55, 200, 110);
                    var style = new GUIStyle(GUI.skin.button);
                    GUI.Label(rectangle, snapShotText.ToString(), style);
                }
                offset++;
            }
        }

        private class SnapShot
        {
            public readonly Dictionary<System.Type, string> MemoryFootprint = new Dictionary<System.Type, string>(new AotCompatibleComparer<System.Type>());

            public SnapShot()
            {
                // Starting at MaxValue lets the first reading become the minimum; MaxFPS starts at
                // 0 and takes the first reading too.
                MinFPS = float.MaxValue;
            }

            public float FPS { get; set; }
            public float MinFPS { get; set; }
            public float MaxFPS { get; set; }
            public float Deadline { get; set; }
        }

        private class PerformanceStatistics
        {
            private readonly Queue<SnapShot> mSnapShots = new Queue<SnapShot>();

            public PerformanceStatistics()
            {
                Current = new SnapShot();
            }

            public SnapShot Current { get; private set; }
            public IEnumerable<SnapShot> SnapShots => mSnapShots;

            public void UpdateStatistics(float fps)
            {
                Current.MinFPS = Mathf.Min(fps, Current.MinFPS);
                Current.MaxFPS = Mathf.Max(fps, Current.MaxFPS);
                Current.FPS = fps;

                // The head of the queue is the oldest snapshot with the earliest deadline; at most
                // one expired snapshot is dropped per update.
                if (mSnapShots.Count != 0 && mSnapShots.First().Deadline < Time.realtimeSinceStartup)
                {
                    mSnapShots.Dequeue();
                }
            }

            public void CreateSnapshot()
            {
                // The running figures become the snapshot, and a fresh record starts its own min
                // and max.
                var snapshot = Current;
                snapshot.Deadline = Time.realtimeSinceStartup + 15;
                Current = new SnapShot();
                mSnapShots.Enqueue(snapshot);

                CalculateFootprintForType(snapshot, typeof (Texture));
                CalculateFootprintForType(snapshot, typeof (Animator));
                CalculateFootprintForType(snapshot, typeof (Material));
                CalculateFootprintForType(snapshot, typeof (Mesh));
                CalculateFootprintForType(snapshot, typeof (GameObject));
            }

            private static void CalculateFootprintForType(SnapShot snapShot, System.Type type)
            {
                var objects = Resources.FindObjectsOfTypeAll(type);
                // Runtime memory of every loaded object of the type, summed in bytes.
                var size = objects.SumAotCompatible(t => (float) Profiler.GetRuntimeMemorySizeLong(t));
                // Bytes divided by 1024 are shown with the "n" format, e.g. 2048 bytes as
                // "2.00KB". Add throws on a repeated type, so each type may be recorded once per
                // snapshot.
                snapShot.MemoryFootprint.Add(type, $"{type.Name}[{objects.Length}]: {size/1024f:n}KB");
            }
        }
    }
}
