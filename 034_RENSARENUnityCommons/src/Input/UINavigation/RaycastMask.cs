/*
 * Limits UI raycast hits on an Image to sprite pixels whose alpha is above zero, so points over
 * transparent areas do not count as hits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.UnityCommons.Input.UINavigation
{

    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Image))]
    public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
    {
        private Sprite mSprite;

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            RectTransform rt = (RectTransform)this.transform;
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)this.transform, sp, eventCamera, out localPoint);
            // Local coordinates are measured from the pivot, so adding pivot times size and
            // dividing by size gives 0 to 1 across the rect. With pivot 0.5 and width 100, a local
            // x of 0 maps to 0.5. That value is then scaled into the sprite's textureRect.
            Vector2 normalized = new Vector2((localPoint.x + rt.pivot.x * rt.rect.width) / rt.rect.width, (localPoint.y + rt.pivot.y * rt.rect.height) / rt.rect.height);

            Rect textureRect = mSprite.textureRect;
            int texX = Mathf.FloorToInt(textureRect.x + textureRect.width * normalized.x);
            int texY = Mathf.FloorToInt(textureRect.y + textureRect.height * normalized.y);
            try
            {
                Color pixelColor = mSprite.texture.GetPixel(texX, texY);

                return pixelColor.a > 0;
            }
            catch (UnityException)
            {
                Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
                Destroy(this);
                return false;
            }
        }

        private void Start()
        {
            // The sprite is read once here, so a sprite assigned later is not followed.
            mSprite = GetComponent<Image>().sprite;
        }
    }
}
