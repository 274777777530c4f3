/*
 * Delayed trigger. The timer starts in Start when ExecuteOnStart is set, or whenever Init is
 * called. Update adds elapsed seconds and calls Execute once mT reaches PlayInTime. Execute stops
 * and resets the timer, checks Clip, writes an error through the core logger, and, when
 * DestroyInTime is set, destroys SoundSource after DestroyTime seconds.
 */
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class PlaySoundEffectOnTarget : MonoBehaviour {
        public AudioClip Clip;

        public float DestroyTime = 1f;

        public bool DestroyInTime;
        public bool ExecuteOnStart;

        private bool mStarted;
        private float mT;
        public float PlayInTime;
        public GameObject SoundSource;

        private void Start() {
            if (ExecuteOnStart) {
                mStarted = true;
            }
        }

        /// <summary>
        /// Starts the timer regardless of ExecuteOnStart; calling it again restarts the countdown
        /// from the current mT, which Execute resets to 0.
        /// </summary>
        public void Init(GameObject soundSource, AudioClip clip, float playInTime, bool destroyInTime, float destroyTime) {
            SoundSource = soundSource;
            Clip = clip;
            PlayInTime = playInTime;
            DestroyInTime = destroyInTime;
            DestroyTime = destroyTime;

            mStarted = true;
        }

        private void Update() {
            if (!mStarted) {
                return;
            }

            mT += Time.deltaTime;

            if (mT >= PlayInTime) {
                Execute();
            }
        }

        private void Execute() {
            // Clearing the flag and the timer makes Execute run once per start.
            mStarted = false;
            mT = 0f;

            if (Clip == null) {
                Debug.LogError($"{nameof(PlaySoundEffectOnTarget)} AudioClip is null", gameObject);
                // A missing clip disables the component, so Update stops running.
                enabled = false;
                return;
            }

            Logger.Default.Error($"{nameof(PlaySoundEffectOnTarget)} isn't compatible with new audio system. Please fix!");

            if (DestroyInTime) {
                Destroy(SoundSource, DestroyTime);
            }
        }
    }
}
