/*
 * Each time its object is enabled, animates the GUI camera's orthographic size between FromSize
 * and ToSize along FromToCurve for Duration seconds, plays SoundClip once, then deactivates its
 * own object.
 */
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class GuiCameraShakeEffect : MonoBehaviour
    {
        public float FromSize = 1f;
        public float ToSize = 0.95f;
        public float Duration = 0.5f;
        public Camera GuiCamera;

        public AnimationCurve FromToCurve;

        public AudioClip SoundClip;

        float mTimeAccum = 0f;

        private bool mPlaySoundClip = false;

        void OnEnable()
        {
            if (GuiCamera == null)
            {
                // Falls back to the camera for the NGUI layer when none is assigned.
                GuiCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("NGUI"));
            }

            mTimeAccum = 0f;
            mPlaySoundClip = true;
        }

        void Update()
        {
            if (mTimeAccum > Duration)
            {
                Deactivate();
            }

            mTimeAccum += Time.deltaTime;
            // The curve input is elapsed time over Duration: with Duration 0.5, 0.25 seconds in
            // evaluates the curve at 0.5.
            GuiCamera.orthographicSize = Mathf.Lerp(FromSize, ToSize, FromToCurve.Evaluate(mTimeAccum/Duration));

            if (mPlaySoundClip && SoundClip != null)
            {
                // Cleared first so the clip plays once per enable; OnEnable sets it again.
                mPlaySoundClip = false;
                Dalvevio.Unity.Audio.SoundManager.PlaySound(SoundClip, new Dalvevio.Unity.AudioController.AudioMixer(Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects));
            }
        }

        void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
