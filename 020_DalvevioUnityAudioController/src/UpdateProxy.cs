using System;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Component that hands each engine frame, with its length, to a plain updatable object.
    /// </summary>
    public class UpdateProxy : MonoBehaviour, IUpdateProxy
    {
        public IUpdatable Updatable { get; set; }

        public void Update()
        {
            if (Updatable != null)
            {
                Updatable.Update(TimeSpan.FromSeconds(Time.deltaTime));
            }
        }
    }
}
