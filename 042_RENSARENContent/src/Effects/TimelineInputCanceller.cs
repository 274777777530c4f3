/*
 * Finishes the assigned timeline the first time any key is held, then disables its own GameObject.
 * The flag keeps it from firing again, even if the object is re-enabled.
 */
using Dalvevio.Unity.Timelines;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class TimelineInputCanceller:MonoBehaviour
    {
        public Timeline TimelineToCancel;

        private bool mPressedOnce;

        private void Update()
        {
            if (Input.anyKey && !mPressedOnce)
            {
                mPressedOnce = true;
                CancelTimline();
            }
        }

        private void CancelTimline()
        {
            TimelineToCancel.Finished();
            gameObject.SetActive(false);
        }
    }
}
