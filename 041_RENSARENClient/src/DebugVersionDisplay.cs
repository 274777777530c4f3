/*
 * Draws the Version string as a label near the top-left corner on every GUI pass.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.Client
{
    public class DebugVersionDisplay : MonoBehaviour
    {
        public string Version;

        [UsedImplicitly]
        private void OnGUI()
        {
            GUI.Label(new Rect(10, 5, 300, 100), Version);
        }
    }
}
