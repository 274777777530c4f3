/*
 * Polls the SelectionStateButton on ButtonGameObject every frame and copies its state onto this
 * object's Image color, using one inspector color per state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class SelectionStateListener : MonoBehaviour
    {
        public GameObject ButtonGameObject;
        public Color Disabled;
        public Color Highlighted;
        public Color Normal;
        public Color Pressed;

        private Image mImage;
        private SelectionStateButton mTargetSelectable;

        void Awake()
        {
            if (ButtonGameObject != null)
            {
                // Looked up once. If ButtonGameObject is null or has no SelectionStateButton,
                // Update does nothing from then on.
                mTargetSelectable = ButtonGameObject.GetComponent<SelectionStateButton>();
            }

            // Update writes to this Image whenever a target exists, so this object is expected to
            // carry an Image.
            mImage = GetComponent<Image>();
        }

        void Update()
        {
            if (mTargetSelectable == null)
            {
                return;
            }

            // 0, 1, 2 and 4 are mapped as Normal, Highlighted, Pressed, Disabled; any other value,
            // such as 3 (Selected), keeps the last color.
            switch (mTargetSelectable.GetButtonState())
            {
                case 0:
                    mImage.color = Normal;
                    break;
                case 1:
                    mImage.color = Highlighted;
                    break;
                case 2:
                    mImage.color = Pressed;
                    break;
                case 4:
                    mImage.color = Disabled;
                    break;
            }
        }
    }
}
