/*
 * In the editor, while the object is selected, draws a gizmo icon named after its
 * LogicLevelMaterial above the object. It places the icon by the Renderer's bounds or, lacking a
 * Renderer, by the Collider's.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [UsedImplicitly]
    [DisallowMultipleComponent]
    public class LogicLevelMaterialHolder : MonoBehaviour
    {
        public LogicLevelMaterial Material;

        private const float OFFSET = 1f;

        private void OnDrawGizmosSelected()
        {
            if (Material == null || string.IsNullOrEmpty(Material.name))
            {
                return;
            }

            var renderer = GetComponent<Renderer>();
            if (renderer != null)
            {
                // The icon sits OFFSET above the top of the bounds: centre y 2 and height 4 give 2
                // + 2 + 1 = 5.
                Gizmos.DrawIcon(renderer.bounds.center + new Vector3(0, (renderer.bounds.size.y / 2) + OFFSET, 0), Material.name);
                return;
            }

            var collider = GetComponent<Collider>();
            if (collider != null)
            {
                Gizmos.DrawIcon(collider.bounds.center + new Vector3(0, (collider.bounds.size.y / 2) + OFFSET, 0), Material.name);
            }
        }
    }
}
