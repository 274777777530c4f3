/*
 * Unity component that holds two private serialized integers, mTemplate and mAmount (defaulting to
 * 1). FormerlySerializedAs loads values stored under the names Template and Amount, and nothing in
 * the class reads them.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.WorldObjects
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class WorldObjectRoot : MonoBehaviour
    {
        [UsedImplicitly, SerializeField, UnityEngine.Serialization.FormerlySerializedAs("Template")]
        private int mTemplate;
        
        [UsedImplicitly, SerializeField, UnityEngine.Serialization.FormerlySerializedAs("Amount")]
        private int mAmount = 1;
    }
}
