/*
 * Abstracts a text element: text, color and raycast-target flag can be read and written, while
 * game object, preferred height and alignment are read-only.
 */
using UnityEngine;

namespace Dalvevio.Unity.ThirdPartyIntegration
{
    public interface ITextMeshProUGUIAccess
    {
        #region Properties

        string Text { get; set; }
        Color Color { get; set; }
        bool RaycastTarget { get; set; }
        GameObject gameObject { get; }
        float PreferredHeight { get; }
        TextAnchor Alignment { get; }

        #endregion
    }
}
