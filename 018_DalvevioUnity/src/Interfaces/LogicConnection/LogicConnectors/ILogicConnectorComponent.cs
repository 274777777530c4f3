using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    /// <summary>
    /// Representats a component attached with a gameobject and the renderer component to be part of logic connection system.
    /// </summary>
    public interface ILogicConnectorComponent
    {
        /// <summary>
        /// Sets the logic connector for this instance.
        /// </summary>
        ILogicConnector LogicConnector { set; }

        /// <summary>
        /// The game object to set as parent of this component.
        /// </summary>
        GameObject GameObject { get; }

        /// <summary>
        /// Name of the template prefab which is the base for this created element.
        /// </summary>
        string TemplateName { get; }

        /// <summary>
        /// Whether the component currently accepts input.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Places this component on the top of the UI element.
        /// </summary>
        void Focus();

        /// <summary>
        /// Adds an optional/extended functionality to this component.
        /// </summary>
        /// <typeparam name="T">Type of the optional to add.</typeparam>
        T AddOptionalComponent<T>() where T : class, IExtensionComponent;

        /// <summary>
        /// Same as the single-type overload, but also creates a TLogic instance for the added
        /// component.
        /// </summary>
        TComponent AddOptionalComponent<TComponent, TLogic>()
            where TComponent : class, IExtensionComponent
            where TLogic : class, IExtensionComponentLogic, new();

        /// <summary>
        /// Removes an optional/extended functionality from this component.
        /// </summary>
        /// <typeparam name="T">Type of the optional to remove.</typeparam>
        void RemoveOptionalComponent<T>() where T : class, IExtensionComponent;

        /// <summary>
        /// Sets the viewport of this component equal to the top left corner of the gameobject and the lower right corner of the gameobject.
        /// It uses the colliders of these objects to calculate position and dimension of the added window - so both objects needs to have box colliders.
        /// </summary>
        /// <param name="topLeft">The top left corner of the window which is attached to this component.</param>
        /// <param name="bottomRight">The lower right corner of the window which is attached to this component.</param>
        void SetViewportBounds(GameObject topLeft, GameObject bottomRight);
    }
}
