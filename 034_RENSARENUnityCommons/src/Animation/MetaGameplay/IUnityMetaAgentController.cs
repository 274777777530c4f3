/*
 * Character controller for meta gameplay. It has visibility, a world position, its GameObject and
 * a write-only view object, and it can move along an array of path vertices or teleport; both
 * moves take a finish callback.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation.MetaGameplay {
    public interface IUnityMetaAgentController {
        bool Visible { get; set; }

        object MetaCharacterView { set; }

        Vector3 WorldPosition { get; set; }

        GameObject GameObject { get; }

        void MoveTo(Vector3[] pathVertices, Action finishCallback);

        void TeleportTo(Vector3 targetPosition, Action finishCallback);
    }
}
