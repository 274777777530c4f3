/*
 * Logs when the renderer becomes visible or invisible through Unity's visibility callbacks, which
 * need a Renderer on the same GameObject, and can also log the last known state every frame.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class MeshRenderDebugger : MonoBehaviour 
    {
        public bool LogInUpdate = true;

        /// <summary>
        /// False until the first OnBecameVisible call.
        /// </summary>
        private bool mIsVisible;

        void OnBecameInvisible()
        {
            Debug.Log("BecameInvisible", this);
            mIsVisible = false;
        }
 
        void OnBecameVisible()
        {
            Debug.Log("BecameVisible", this);
            mIsVisible = true;
        }

        private void Update()
        {
            if (LogInUpdate)
            {
                Debug.Log(string.Format("Visibility {0}", mIsVisible), this);
            }
        }
    }
}
