/*
 * Disposable render-texture setup that exposes a GameObject anchor for prefabs.
 */
using System;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IRenderTextureStudio : IDisposable
    {
        GameObject PrefabAnchor { get; }
    }
}
