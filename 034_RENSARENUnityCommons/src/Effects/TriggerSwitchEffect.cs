/* Process in a simple switch: Triggers its effect when all keys have responded to "EffectCallerEffect.Process"
 */

using System.Collections.Generic;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
    /// <summary>
    /// Finishes once every effect in Input has reported through Process; an empty set finishes at
    /// once in Execute.
    /// </summary>
    internal class TriggerSwitchEffect : AVisualEffect {
        public HashSet<AVisualEffect> Input = new HashSet<AVisualEffect>();

        private readonly HashSet<AVisualEffect> mReported = new HashSet<AVisualEffect>();

        protected override void Execute() {
            // Reset here so a reused instance starts counting from zero each run.
            mReported.Clear();

            if (Input.Count == 0) {
                OnFinish();
                return;
            }
        }

        public void Process(EffectCallerEffect effectCallerEffect) {
            if (Input.Contains(effectCallerEffect) && mReported.Add(effectCallerEffect)) {
                // Equality, not greater-or-equal, so finishing happens once; a duplicate report is
                // not counted and never reaches this check.
                if (mReported.Count == Input.Count) {
                    OnFinish();
                }
            }
        }

        private void OnFinish() {
            OwningTimeline.EffectFinished(this);
        }
    }
}
