/*
 * Receives input and state events forwarded from the view side, one InvokeOn method per event. It
 * also holds optional extension logic objects.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection
{
    public interface ILogicConnector
    {
        void AddOptionalComponent(IExtensionComponentLogic component);

        /// <summary>
        /// Removal is keyed by the ComponentName string that IExtensionComponentLogic exposes, not
        /// by the object.
        /// </summary>
        void RemoveOptionalComponent(string componentName);

        void InvokeOnMouseEnter();

        void InvokeOnMouseLeave();

        void InvokeOnMouseDown(Vector2 position);

        void InvokeOnMouseUp(Vector2 position);

        void InvokeOnMouseClick(Vector2 position);

        void InvokeOnSelect(Vector2 position);

        /// <summary>
        /// Drag reports position deltas and elapsed time rather than a position.
        /// </summary>
        void InvokeOnDrag(float dx, float dy, float deltaTime);

        void InvokeOnShowToolTip();

        void InvokeOnHideToolTip();

        void InvokeOnEnabled();

        void InvokeOnDisabled();

        void InvokeOnDeselect(Vector2 position);
    }
}
