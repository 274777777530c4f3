/*
 * Holds a target Image, a selected-state Image and three sprites, and offers setters that recolor
 * both images, show or hide the selected one, and swap the target sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    [RequireComponent(typeof(RectTransform))]
    public class ToggleImages : MonoBehaviour, IEventSystemHandler
    {
        public Image TargetGraphic;
        public Image SelectedGraphic;

        /// <summary>
        /// These sprites are not read here; SetImage takes the sprite to show as an argument.
        /// </summary>
        public Sprite Normal;
        public Sprite MouseOver;
        public Sprite Pressed;

        public void SetColor(Color color)
        {
            if (SelectedGraphic != null)
            {
                SelectedGraphic.color = color;
            }

            if (TargetGraphic != null)
            {
                TargetGraphic.color = color;
            }
        }

        public void SetSelected(bool selected)
        {
            // SelectedGraphic must be assigned here. Its whole GameObject is toggled, so any
            // children show or hide with it.
            SelectedGraphic.gameObject.SetActive(selected);
        }

        public void SetImage(Sprite sprite)
        {
            if (TargetGraphic != null)
            {
                TargetGraphic.sprite = sprite;
            }
        }
    }
}
