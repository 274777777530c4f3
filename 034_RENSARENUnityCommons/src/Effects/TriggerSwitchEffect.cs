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

        private int mTriggerCount;

        protected override void Execute() {
            // Reset here so a reused instance starts counting from zero each run.
            mTriggerCount = 0;

            if (Input.Count == 0) {
                OnFinish();
                return;
            }
        }

        public void Process(EffectCallerEffect effectCallerEffect) {
            if (Input.Contains(effectCallerEffect)) {
                mTriggerCount++;
            }

            // Equality, not greater-or-equal, so finishing happens once; a duplicate report after
            // that pushes the count past Input.Count and never matches again.
            if (mTriggerCount == Input.Count) {
                OnFinish();
            }
        }

        private void OnFinish() {
            OwningTimeline.EffectFinished(this);
        }
    }
}
