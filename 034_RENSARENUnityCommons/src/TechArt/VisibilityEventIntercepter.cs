using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    /// <summary>
    /// Hackish workaround. 
    /// There is a known issue in Unity https://issuetracker.unity3d.com/issues/gpu-skinned-particles-locking-ticks-until-full-screen-force-redraw-on-gfdevice
    /// that blocks the Unity thread when particles are disabled.
    /// Add particles disabled via this behaviour
    /// </summary>
    public class VisibilityEventIntercepter : MonoBehaviour
    {
        private readonly List<Behaviour> mComponentsToDeacivate = new List<Behaviour>();

        /// <summary>
        /// invoked by unity when this gameobject gets invisible
        /// </summary>
        public void OnBecameInvisible()
        {
            foreach (Behaviour component in mComponentsToDeacivate)
            {
                component.enabled = false;
            }
        }

        /// <summary>
        /// invoked by unity when this gameobject gets visible
        /// </summary>
        public void OnBecameVisible()
        {
            foreach (Behaviour component in mComponentsToDeacivate)
            {
                component.enabled = true;
            }
        }

        /// <summary>
        /// Reuses the first intercepter under root, or else attaches one beside the first Renderer
        /// found, since Unity sends visibility callbacks only to scripts on a renderer's
        /// GameObject. Without a renderer, nothing is registered.
        /// </summary>
        public static void RegisterForDeactivation(GameObject root, Behaviour component)
		{
            VisibilityEventIntercepter eventIntercepter = root.GetComponentInChildren<VisibilityEventIntercepter>();
            if (eventIntercepter == null)
            {
                Renderer renderer = root.GetComponentInChildren<Renderer>();
                if (renderer != null)
                {
                    eventIntercepter = renderer.gameObject.AddComponent<VisibilityEventIntercepter>();
                }
                else
                {
                    Logger.Default.Error(string.Format("Could't find renderer on '{0}'", root.name));
                    return;
                }
			}

            // Only that one renderer's visibility drives this list. Other renderers under root are
            // ignored.
            eventIntercepter.mComponentsToDeacivate.Add(component);
        }
    }
}
