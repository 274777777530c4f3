/*
 * Unity component holding only a public IsBlocking flag; nothing in this class reads it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class InteractiveObjectBlockade : MonoBehaviour
    {
        public bool IsBlocking;
        
    }
}
