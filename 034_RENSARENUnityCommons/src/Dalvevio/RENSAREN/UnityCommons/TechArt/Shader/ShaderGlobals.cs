/*
 * Pushes a colour and a repeating time value to every shader as the globals _globalColor and
 * _fracTime. In play mode this happens each frame. In edit mode it happens while gizmos are drawn,
 * so shaders using these values also animate in the Scene view. The static fields keep the last
 * values pushed, so other code can read them.
 */
namespace Dalvevio.RENSAREN.UnityCommons.TechArt.Shader
{
    using global::RENSAREN.Core.Compatibility.Coverage;
    using UnityEngine;

    [IgnoreForCoverage]
    public class ShaderGlobals : MonoBehaviour
    {
        public Color globalColor = Color.white;
        public static Color _globalColor = Color.white;

        private float fracTimeCicle = 10.0f;

        public static float _fracTime;

        private void Update()
        {
            _globalColor = this.globalColor;
            // Time wraps every 10 seconds, so at Time.time 23.4 shaders see 3.4.
            _fracTime = Time.time % fracTimeCicle;
            Shader.SetGlobalFloat("_fracTime", _fracTime);
            Shader.SetGlobalColor("_globalColor", _globalColor);

        }

        private void OnDrawGizmos()
        {
            if (Application.isPlaying)
            {
                return;
            }
            _globalColor = this.globalColor;
            // Outside play mode, real time since startup drives the cycle instead of Time.time.
            _fracTime = Time.realtimeSinceStartup % fracTimeCicle;

            Shader.SetGlobalFloat("_fracTime", _fracTime);
            Shader.SetGlobalColor("_globalColor", _globalColor);
        }
    }
}
