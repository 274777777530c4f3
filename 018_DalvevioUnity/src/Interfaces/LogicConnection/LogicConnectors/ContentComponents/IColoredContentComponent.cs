using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents
{
    /// interface for all atlased components that could be colored (mostly with a background interface)
    public interface IColoredContentComponent<T> : IContentComponent<T>
    {
        /// <summary>
        /// Redeclares Color, which hides the member of the same name inherited from
        /// IContentComponent.
        /// </summary>
        Color Color { get; set; }
    }
}
