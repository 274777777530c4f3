/*
 * Empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class DoNotIncludeChildAnchors : MonoBehaviour {
    }
}
