using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    /// <summary>
    /// Each frame copies the state of a SelectionStateButton on another object into this object's
    /// Image color.
    /// </summary>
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
                // Only a SelectionStateButton is found; other button types leave this listener
                // idle.
                mTargetSelectable = ButtonGameObject.GetComponent<SelectionStateButton>();
            }

            // An Image must be on this object once a button is found, as it is used without a
            // check.
            mImage = GetComponent<Image>();
        }

        void Update()
        {
            if (mTargetSelectable == null)
            {
                return;
            }

            // 0 to 3 are mapped as Normal, Highlighted, Pressed, Disabled; any other value keeps
            // the last color.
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
                case 3:
                    mImage.color = Disabled;
                    break;
            }
        }
    }
}
