/*
 * Sets the alpha of the Image on the object named FadeToBlackPanel to Alpha. It searches every
 * frame until that object is found, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class SetFadeToBlackAlpha : MonoBehaviour
    {
        [Range(0f, 1f)]
        public float Alpha = 1f;

        private void Start()
        {
            SetFadeToBlackAlphaValue();
        }

        private void Update()
        {
            SetFadeToBlackAlphaValue();
        }

        private void SetFadeToBlackAlphaValue()
        {
            GameObject fadeToBlackPanel = GameObject.Find("FadeToBlackPanel");

            if (fadeToBlackPanel != null)
            {
                Image fadeToBlackImageComponent = fadeToBlackPanel.GetComponent<Image>();

                Color fadeToBlackImageColor = fadeToBlackImageComponent.color;
                fadeToBlackImageColor.a = this.Alpha;
                fadeToBlackImageComponent.color = fadeToBlackImageColor;

                // After one successful write Update stops, so later changes to Alpha do nothing
                // unless the component is enabled again.
                this.enabled = false;
            }
        }
    }

}
