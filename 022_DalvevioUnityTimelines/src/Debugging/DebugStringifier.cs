/*
 * Extension methods that turn effects and triggers into short labels for the debug event classes.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Triggers;
using UnityEngine;

namespace Dalvevio.Unity.Timelines.Debugging {
    internal static class DebugStringifier {
        public static string ToDebugString(this IVisualEffect effect) {
            var monoBehaviour = effect as MonoBehaviour;
            // Component effects print their GameObject name and concrete type; other
            // implementations fall back to ToString.
            if(monoBehaviour != null) {
                return string.Format("(name: {0}, type: {1})", monoBehaviour.name, monoBehaviour.GetType().Name);
            }

            return effect.ToString();
        }

        public static string ToDebugString(this ITimelineTrigger trigger) {
            if(trigger != null) {
                return trigger.ToString();
            }

            // Timeline activates effects that have no trigger by passing null, hence this label.
            return "(InstantTrigger)";
        }
    }
}
