/*
 * Pushes a looping time value and a color into global shader properties every frame, and also from
 * gizmo drawing while editing outside play mode. Static copies hold the last values pushed.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    class ShaderGlobals : MonoBehaviour
    {
        public static float _fracTime = 0;
        public static Color _globalColor = Color.white;

        public Color globalColor = Color.white;

        // Update is called once per frame
        void Update()
        {
            _globalColor = globalColor;
            // Time modulo ten wraps every ten seconds, so at 23.5 seconds shaders receive 3.5.
            _fracTime = Time.time % 10.0f;

            Shader.SetGlobalFloat("_fracTime", _fracTime);
            Shader.SetGlobalColor("_globalColor", _globalColor);
        }

        void OnDrawGizmos()
        {
            // In play mode Update already sets these globals, so gizmo drawing sets them only in
            // the editor.
            if (Application.isPlaying) return;
            _globalColor = globalColor;
            _fracTime = Time.time % 10.0f;

            Shader.SetGlobalFloat("_fracTime", _fracTime);
            Shader.SetGlobalColor("_globalColor", _globalColor);
        }
    }
}
