/*
 * Generic contract for a widget content holding a typed Value. It has a size, enable and disable
 * switches, a color, and a ValueChanged event carrying typed change arguments.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents
{
    public interface IContentComponent<T> : IBaseContentComponent
    {
        event EventHandler<ValueChangedEventArgs<T>> ValueChanged;

        T Value { get; set; }

        Vector2 Size { get; set; }

        void Disable();

        void Enable();

        Color Color { get; set; }
    }
}
