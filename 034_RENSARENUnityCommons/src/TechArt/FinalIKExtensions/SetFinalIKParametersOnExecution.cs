/*
 * Runs a list of parameter steps against one target object, either on enable or from the context
 * menu, and stops at the first step that reports failure.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class SetFinalIKParametersOnExecution : MonoBehaviour
    {
        [UsedImplicitly]
        public bool ExecuteOnEnable;
        [UsedImplicitly]
        public ASetFinalIkParameterBehaviour[] Parameters;

        [UsedImplicitly]
        public GameObject Target;
        public Transform SearchParent;

        [UsedImplicitly]
        private void OnEnable()
        {
            if (ExecuteOnEnable)
            {
                Execute();
            }
        }

        [ContextMenu("Execute")]
        public void Execute()
        {
            // The first active child of SearchParent replaces Target; if no child is active, the
            // previously assigned Target is kept.
            if (SearchParent != null)
            {
                for (int i = 0; i < SearchParent.childCount; i++)
                {
                    var c = SearchParent.GetChild(i).gameObject;
                    if (c.activeSelf)
                    {
                        Target = c;
                        break;
                    }
                }
            }
            if (Target == null)
            {
                return;
            }

            if (Parameters.Length == 0)
            {
                return;
            }

            // Steps run in array order and each gets the same target, so later steps can rely on
            // earlier ones, e.g. pinning the hand after the weapon was spawned.
            foreach (var param in Parameters)
            {
                if (!param.Execute(Target)) // chec if was succesfull to chain calls
                {
                    break;
                }
            }
        }
    }
}
