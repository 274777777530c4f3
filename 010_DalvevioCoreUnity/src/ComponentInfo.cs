using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;

namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// Notes on a game object for debugging: where it came from and what it is doing, such as the
    /// clip a sound object plays.
    /// </summary>
    public class ComponentInfo : MonoBehaviour, IComponentInfo
    {
        public string Source { get; set; }

        public string Info { get; set; }
    }
}
