/*
 * Marks the transform that paperdoll models are parented under, found by the scene data.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Paperdolls
{
    public class PaperdollRootComponent : MonoBehaviour
    {
    }
}
