/*
 * Empty marker: a collider with this on itself or a parent is counted by TriggerEnterCastShadow.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class TriggersCastShadowChange : MonoBehaviour
    {
    }
}
