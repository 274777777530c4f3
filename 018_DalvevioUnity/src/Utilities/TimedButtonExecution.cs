/*
 * Counts down Duration seconds, shows the remaining whole seconds in an optional text component,
 * then clicks ExecutionButton once by invoking its onClick event.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.Utilities
{
    public class TimedButtonExecution : MonoBehaviour
    {
        public Button ExecutionButton;
        public float Duration;

        private float mElapsedTime;
        private bool mWasExecuted;
        private ITextMeshProUGUIAccess mText;

        void Start()
        {
            mText = GetComponent<ITextMeshProUGUIAccess>();
        }
        
        void Update()
        {
            if (mWasExecuted)
            {
                return;
            }
            
            mElapsedTime += Time.deltaTime;
            if (mText != null)
            {
                // Rounded to the nearest whole second, so with Duration 5 and 4.6 seconds left it
                // shows 5.
                mText.Text = Mathf.RoundToInt(Duration - mElapsedTime).ToString();
            }

            // Without a button the timer never stops, and the shown count goes below zero.
            if (mElapsedTime >= Duration && ExecutionButton != null)
            {
                // Invokes the listeners directly, without going through the button's interactable
                // state.
                ExecutionButton.onClick.Invoke();
                mWasExecuted = true;
            }
        }
    }
}
