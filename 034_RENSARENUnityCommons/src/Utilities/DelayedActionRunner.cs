/*
 * Runs actions after a delay in seconds, using coroutines on a GameObject this runner creates for
 * itself. Stop cancels every pending action, and Dispose cancels them and then destroys that
 * GameObject.
 */
using System;
using System.Collections;
using RENSAREN.Core.Compatibility.Logging;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class DelayedActionRunner: IDisposable
    {
        private readonly MonoBehaviour mCoroutineRunner;

        #region constructor

        public DelayedActionRunner()
        {
            // The GUID keeps the object names of several runners distinct in the scene.
            var gameObject = new GameObject(string.Format("DelayedActionRunner_{0}", Guid.NewGuid()));
            // The nested empty CoroutineHost gives AddComponent a concrete component type whose
            // instance can run coroutines.
            mCoroutineRunner = gameObject.AddComponent<CoroutineHost>();
        }
        #endregion

        private class CoroutineHost : MonoBehaviour
        {
        }

        #region dispose

        public void Dispose()
        {
            Stop();
            
            UnityEngine.Object.Destroy(mCoroutineRunner.gameObject);
        }

        #endregion

        #region public methods

        public void DelayAction(float delay, Action action)
        {
            // A zero or negative delay runs the action at once on the calling thread, before
            // DelayAction returns.
            if (delay <= 0f)
            {
                action();
                return;
            }
            mCoroutineRunner.StartCoroutine(DelayActionRoutine(delay, action));
        }

        private static IEnumerator DelayActionRoutine(float delay, Action action)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
            {
                action();
            }
        }
        
        public void Stop()
        {
            mCoroutineRunner.StopAllCoroutines();
        }
        #endregion
    }
}
