/*
 * Ties a GameObject to the bindings built for it; Dispose disposes the bindings first and then
 * destroys the object through Unity's Object.Destroy.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class GameobjectTemplateEntry : IDisposable
    {
        private GameObject GameObject { get; set; }
        private BindingRepository Bindings { get; set; }

        public GameobjectTemplateEntry(GameObject gameObject, BindingRepository bindings)
        {
            Bindings = bindings;
            GameObject = gameObject;
        }

        public void Dispose()
        {
            Bindings.Dispose();
            UnityEngine.Object.Destroy(GameObject);
        }
    }
}
