/*
 * Destroys its GameObject after a delay, either automatically on enable when DestroyInSeconds is
 * zero or more, or on demand through Execute. On destruction it destroys the material instances of
 * the particle renderers in its hierarchy and of its own renderer.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    [RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class DestroyInTime : MonoBehaviour
    {
        [AnimationFrames (Name="Destroy in Frames")]
        public float DestroyInSeconds = -1;

        private void OnEnable ()
        {
            if (DestroyInSeconds >= 0)
                Execute (DestroyInSeconds);
        }

        public void Execute(float destroyInSeconds)
        {
            Destroy(gameObject, destroyInSeconds);    
        }

        // Code for resolving Particle System material leak
        // http://forum.unity3d.com/threads/material-leaks.48169/
        private void OnDestroy()
        {
            ParticleSystemRenderer[] renderers = this.GetComponentsInChildren<ParticleSystemRenderer>();

            if(renderers == null)
                return;

            foreach (ParticleSystemRenderer renderer in renderers)
            {
                // Reading materials hands back per-renderer instances, and DestroyImmediate frees
                // them together with the object.
                foreach (Material material in renderer.materials)
                {
                    DestroyImmediate(material);
                }
            }

            Renderer mRenderer = this.GetComponent<Renderer>();

            if (mRenderer == null)
                return;

            foreach (Material material in mRenderer.materials)
            {
                DestroyImmediate(material);
            }
        }
    }
}
