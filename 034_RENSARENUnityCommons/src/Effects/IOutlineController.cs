/*
 * Sets, updates and removes a colour outline for each Renderer. SetWidth takes no renderer, so a
 * single width covers every outline.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
    public interface IOutlineController {
        void SetOutline(Renderer outlineRenderer, Color color);
        void RemoveOutline(Renderer outlineRenderer);
        void UpdateOutline(Renderer renderer, Color color);
        void SetWidth(float outlineWidth);
    }
}
