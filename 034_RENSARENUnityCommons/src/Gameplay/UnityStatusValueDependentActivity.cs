/*
 * ScriptableObject that stores an activity id together with a status value and a threshold as
 * plain serialized integers.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
    [SerializeField]
    public class UnityStatusValueDependentActivity : ScriptableObject
    {
        [SerializeField]
        public int ActivityId;

        [SerializeField]
        public int StatusValue;

        [SerializeField]
        public int Treshold;
        
    }
}
