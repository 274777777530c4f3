using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.Utilities
{

    /// <summary>
    /// The screen ratio fixer makes sure that the screen space ui is all visible even on ultra wide screens.
    /// </summary>
    [RequireComponent(typeof (CanvasScaler))]
    public class ScreenRatioFixer : MonoBehaviour
    {
        private void Awake()
        {
            AdjustRatio();
        }

        /// <summary>
        /// Below a 2:1 aspect the scaler matches width fully. At 2:1 or wider the value set in the
        /// editor is kept.
        /// </summary>
        public void AdjustRatio()
        {
            var canvasScaler = GetComponent<CanvasScaler>();
            if (Camera.main.aspect < 2)
            {
                canvasScaler.matchWidthOrHeight = 0;
            }
        }
    }
}
