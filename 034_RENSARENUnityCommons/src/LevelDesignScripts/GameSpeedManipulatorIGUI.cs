/*
 * Draws an immediate-mode window TopOffset pixels down with one button per GameSpeeds value.
 * Pressing a button sets Time.timeScale to that value.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class GameSpeedManipulatorIGUI : MonoBehaviour
    {
        public float[] GameSpeeds;

        void OnGUI()
        {
            GUILayout.Space(TopOffset);
            GUILayout.BeginVertical("Game Speed", "window", GUILayout.Width(100));
            foreach (var gameSpeed in GameSpeeds)
            {
                if (GUILayout.Button(gameSpeed.ToString()))
                {
                    Time.timeScale = gameSpeed;
                }
            }
            GUILayout.EndVertical();
        }
        public float TopOffset = 150;
    }
}
