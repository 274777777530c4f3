namespace RENSAREN.UnityCommons
{
    using UnityEngine;

    /// <summary>
    /// Logs enable, disable and destroy with the game object as context, so a click on the log
    /// entry selects it.
    /// </summary>
    public class DebugUnityMessagesBehaviour : MonoBehaviour
    {
        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            Debug.Log("OnEnable", gameObject);
        }

        /// <summary>
        ///  This function is called when the behaviour becomes disabled or inactive.
        /// </summary>
        private void OnDisable()
        {
            Debug.Log("OnDisable", gameObject);
        }

        /// <summary>
        /// This function is called when the MonoBehaviour will be destroyed.
        /// </summary>
        private void OnDestroy()
        {
            Debug.Log("OnDestroy", gameObject);
        }
    }
}
