/*
 * A dragable that, when pinged by another dragable, points that dragable's Over at its own Owner,
 * so dropping onto a held object targets the slot holding it; disposing destroys its GameObject.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop
{
    public class Dragable : ADragable 
    {
        public override void PingDropable(IDragable rhs)
        {
            if (Owner != null)
                rhs.Over = Owner;
        }

        public override void Dispose()
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
