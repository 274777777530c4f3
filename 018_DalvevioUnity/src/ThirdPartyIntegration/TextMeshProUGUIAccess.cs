using UnityEngine;

namespace Dalvevio.Unity.ThirdPartyIntegration
{
    /// <summary>
    /// The text access over the UI Text on the same object: every property reads or writes that
    /// component.
    /// </summary>
    [RequireComponent(typeof(UnityEngine.UI.Text))]
    public class TextMeshProUGUIAccess : MonoBehaviour, ITextMeshProUGUIAccess
    {
        private UnityEngine.UI.Text mText;

        // Fetched on first use, as the object may not have woken when the view first reads it.
        private UnityEngine.UI.Text TextComponent
        {
            get { return mText != null ? mText : (mText = GetComponent<UnityEngine.UI.Text>()); }
        }

        public string Text
        {
            get { return TextComponent.text; }
            set { TextComponent.text = value; }
        }

        public Color Color
        {
            get { return TextComponent.color; }
            set { TextComponent.color = value; }
        }

        public bool RaycastTarget
        {
            get { return TextComponent.raycastTarget; }
            set { TextComponent.raycastTarget = value; }
        }

        public float PreferredHeight
        {
            get { return TextComponent.preferredHeight; }
        }

        public TextAnchor Alignment
        {
            get { return TextComponent.alignment; }
        }
    }
}
