/*
 * Contract for a disposable group of anchors and UI panels that is shown and hidden as one, with a
 * Hidden event.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.Wrapper;

namespace Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI
{
    public interface IUserInterfaceScene : IDisposable
    {
        IEnumerable<IAnchorWrapper> Anchors { get; }
        IEnumerable<IUserInterfaceBase> Panels { get; }

        void Show();

        void Hide();

        event Action Hidden;
    }
}
