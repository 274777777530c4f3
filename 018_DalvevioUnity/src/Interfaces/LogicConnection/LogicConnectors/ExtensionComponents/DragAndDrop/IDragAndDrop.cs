using System;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
    /// <summary>
    /// Represents a extension component/drag and drig component which will be added to other components.
    /// </summary>
    public interface IDragAndDrop : IExtensionComponent, IDisposable
    {
        /// <summary>
        /// Notifies this element that the given draggable has met it.
        /// </summary>
        void PingDropable(IDragable rhs);

        GameObject GameObject { get; }
    }
}
