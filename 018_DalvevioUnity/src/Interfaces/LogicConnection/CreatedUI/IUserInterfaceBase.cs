/*
 * Contract for a created UI piece that can be positioned, shown, hidden and disposed. It exposes
 * its panel, observable flags for visibility and for show/hide animation, and the OnShown and
 * OnHidden events.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI
{
    public interface IUserInterfaceBase : IValidProvider, IDisposable
    {
        Vector3 Position { get; set; }

        bool Visible { get; set; }

        ILogicPanel Panel { get; }

        IObservableValue<bool> IsShowHideAnimating { get; }

        IObservableValue<bool> ObservableIsVisible { get; }

        /// <summary>
        /// Takes the GameObject to build under and a handler that receives focus events.
        /// </summary>
        void InitializeWithAnchor(GameObject parent, EventHandler<FocusEventArgs> focusListener);

        void AttachToAnchor(IAnchorWrapper parent);

        void Hide();

        void Show();

        bool IsChildOf(Transform parent);

        event Action OnHidden;

        event Action OnShown;

        /// <summary>
        /// Both depth methods shift by an offset. AdjustWidgetDepth targets the widgets
        /// specifically.
        /// </summary>
        void AdjustDepth(int offset);

        void AdjustWidgetDepth(int offset);


    }
}
