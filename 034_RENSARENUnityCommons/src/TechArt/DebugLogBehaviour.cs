/*
 * Component whose Log method writes the given message to the Unity console.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    public class DebugLogBehaviour : MonoBehaviour
    {
        public void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
