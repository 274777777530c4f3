/*
 * Serializable group of an animator parameter name, its Min/Max range and a transition time.
 */
using System;

namespace RENSAREN.UnityCommons.CharacterControls
{
    [Serializable]
    public class AnimatorParameterSettings
    {
        public float Max;
        public float Min;
        public string ParameterName;
        public float TransitionTime;
    }
}
