/*
 * Bridge to an animation state machine: it has a world position and runs an action on that
 * machine's behaviours of type T.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public interface ICharacterAnimationStateMachineBridge {
        Vector3 WorldPosition { get; set; }

        void ApplyToBehaviours<T>(System.Action<T> action);
    }
}
