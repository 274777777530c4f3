/*
 * Exposes a character's renderers, colliders, rigidbodies and animators as enumerables, along with
 * the renderer names as an array and an UpdateFinalIkComponent value. The Update method is paired
 * with the Updated event, which listeners can use to read the collections again.
 */
using System;
using System.Collections.Generic;
using RENSAREN.UnityCommons.TechArt;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation {
    public interface IUnityComponentCollection {
        IEnumerable<Renderer> Renderers { get; }
        IEnumerable<Collider> Colliders { get; }
        IEnumerable<Rigidbody> Rigidbodies { get; }
        IEnumerable<Animator> Animators { get; }
        string[] RendererNames { get; }
        TechArt.FinalIKExtensions.UpdateFinalIKComponents UpdateFinalIkComponent { get; }

        void Update();

        event Action Updated;
    }
}
