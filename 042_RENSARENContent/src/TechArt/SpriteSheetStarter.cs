/*
 * On each enable, sets the renderer material's _TimeOffset to minus the current ten-second looping
 * time, the same cycle ShaderGlobals uses.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    class SpriteSheetStarter : MonoBehaviour
    {
        public Color col = new Color(1, 0, 0, 1);

        private void OnEnable()
        {
            col.g += 0.05f;
            print("Test");
            transform.renderer.material.SetFloat("_TimeOffset", -(Time.time % 10.0f));

            print("Test2");
        }
    }
}
