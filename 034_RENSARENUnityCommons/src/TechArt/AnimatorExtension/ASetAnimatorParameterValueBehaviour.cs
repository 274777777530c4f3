/*
 * Base component whose Execute applies one change to a given Animator.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
    public abstract class ASetAnimatorParameterValueBehaviour : MonoBehaviour
    {
        public abstract void Execute(Animator animator);
    }
}
