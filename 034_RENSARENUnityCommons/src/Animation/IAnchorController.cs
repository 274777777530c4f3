/*
 * Resolves named anchors to Transforms, keeps a set of ignored GameObjects changed through
 * AddIgnored and RemoveIgnored, switches every anchor on or off with SetAll, and has its own
 * Update call.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation {
    public interface IAnchorController {
        void Update();

        Transform Get(string anchorName);
        void AddIgnored(GameObject gameObject);
        void RemoveIgnored(GameObject gameObject);

        void SetAll(bool enabled);
    }
}
