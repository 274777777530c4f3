using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    /// <summary>
    /// Base for designer-chained IK setup steps run in order by SetFinalIKParametersOnExecution.
    /// </summary>
    public abstract class ASetFinalIkParameterBehaviour : MonoBehaviour
    {
        // check return value for success, to chain calls
        public abstract bool Execute(GameObject target);
    }
}
