/*
 * Debug menu tab that reads and sets Unity's Time.timeScale through a slider and preset buttons.
 * Every change goes through SetTimeScale, which bounds the value with MIN_SPEED and MAX_SPEED.
 */
using Dalvevio.Unity.Implementations.Utilities;
using Dalvevio.Core.Compatibility.Numeric;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    [IgnoreForCoverage]
    class SpeedModule : IDebugMenuModule
    {
        private const float MIN_SPEED = 0.005f;
        private const float MAX_SPEED = 4f;
        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            GUILayout.BeginVertical("Box");
            GUILayout.BeginHorizontal();
            // The P format shows the scale as a percentage, so 1 appears as 100%.
            GUILayout.Label(string.Format("Current speed: {0:P}", Time.timeScale));
            SetTimeScale(GUILayout.HorizontalSlider(Time.timeScale, MIN_SPEED, MAX_SPEED, GUILayout.Width(390f)));
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            // Steps of 0.25 go through the same bounds. For example, + at 4 stays at 4, and - at
            // 0.1 asks for -0.15, which is below MIN_SPEED.
            if (GUILayout.Button("+")) SetTimeScale(Time.timeScale + 0.25f);
            if (GUILayout.Button("-")) SetTimeScale(Time.timeScale - 0.25f);
            GUILayout.Space(10);
            // Stop asks for 0, which is below MIN_SPEED, so time is slowed to the minimum rather
            // than set to 0.
            using (new GUIBackgroundColor(Color.red)) if (GUILayout.Button("Stop")) SetTimeScale(0f);
            using (new GUIBackgroundColor(Color.green)) if (GUILayout.Button("100%")) SetTimeScale(1f);
            if (GUILayout.Button("200%")) SetTimeScale(2f);
            if (GUILayout.Button("400%")) SetTimeScale(4f);
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }

        public void OnOpen()
        {
        }

        private static void SetTimeScale(float value)
        {
            // Passes the requested value through the Clamp extension with MIN_SPEED and MAX_SPEED
            // before assigning it to Time.timeScale.
            Time.timeScale = value.Clamp(MIN_SPEED, MAX_SPEED);
        }
    }
}
