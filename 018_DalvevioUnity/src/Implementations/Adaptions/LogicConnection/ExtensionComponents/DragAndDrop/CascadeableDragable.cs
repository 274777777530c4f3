/*
 * A dragable that ignores PingDropable, so rays hitting it leave Over unclaimed and pinging goes
 * on to later hits; disposing destroys its GameObject.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop
{
    public class CascadeableDragable : ADragable
    {
        public override void PingDropable(IDragable rhs)
        {
        }

        public override void Dispose()
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
