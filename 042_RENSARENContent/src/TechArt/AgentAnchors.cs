/*
 * Unity component that runs its anchor scan once, from Awake, when the object is loaded.
 */
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    public class AgentAnchors : MonoBehaviour
    {
        private void Awake()
        {
            ScanForAnchors();
        }

        private void ScanForAnchors()
        {
            
        }
    }
}
