/*
 * Inspector-set cursor textures, one for the normal state and one for the pressed state.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace Dalvevio.Unity.Implementations
{
    public class HardwareCursor : MonoBehaviour
    {
        [NotNullAttribute] 
        public Texture2D DefaultCursor;

        [NotNullAttribute]
        public Texture2D PressedCursor;
    }
}
