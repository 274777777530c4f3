/*
 * Asset holding one surface's impact type, impact particle prefab and footstep surface type,
 * grouped under inspector headers.
 */
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [CreateAssetMenu(menuName = "JAN/Logic Level Material")]
    public class LogicLevelMaterial : ScriptableObject
    {
        [Header("Impact")]
        public ImpactType ImpactType;
        public GameObject ImpactParticleEffect;

        [Header("Footsteps")]
        public SurfaceType SurfaceType;
    }
}
