/*
 * Marker component: JANButton skips recoloring any graphic that carries it.
 */
using UnityEngine;

namespace Dalvevio.Unity.UnityUI
{
    public class IgnoreJANButtonColorBehaviour : MonoBehaviour
    {
    }
}
