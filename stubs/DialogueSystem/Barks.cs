// Stand-in for the Dialogue System's BarkOnIdle (barks its conversation at random intervals while
// enabled and its owner is visible) and the Unity GUI bark display that holds the line shown.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class BarkOnIdle : MonoBehaviour
    {
        public string conversation;
        public float minSeconds = 5f;
        public float maxSeconds = 10f;
        public bool ownerIsVisible = true;

        private float mNextBarkAt = -1f;

        protected virtual void OnEnable() { mNextBarkAt = Time.time + Random.Range(minSeconds, maxSeconds); }

        protected virtual void Update()
        {
            if (mNextBarkAt < 0f) mNextBarkAt = Time.time + Random.Range(minSeconds, maxSeconds);
            if (Time.time < mNextBarkAt) return;
            mNextBarkAt = Time.time + Random.Range(minSeconds, maxSeconds);
            if (ownerIsVisible && !string.IsNullOrEmpty(conversation) && !DialogueManager.IsConversationActive)
                DialogueManager.Bark(conversation, transform);
        }
    }
}

namespace PixelCrushers.DialogueSystem.UnityGUI
{
    /// <summary>Shows a bark over its speaker for a while.</summary>
    public class UnityBarkUI : MonoBehaviour
    {
        public float duration = 4f;

        private float mHideAt;

        public string text { get; private set; }
        public bool isPlaying { get { return text != null && Time.time < mHideAt; } }

        public void Bark(Subtitle subtitle)
        {
            text = subtitle != null ? subtitle.formattedText : null;
            mHideAt = Time.time + duration;
        }
    }

    /// <summary>The child that draws a bark's text with the immediate mode GUI.</summary>
    public class UnityBarkUIOnGUI : MonoBehaviour
    {
    }
}
