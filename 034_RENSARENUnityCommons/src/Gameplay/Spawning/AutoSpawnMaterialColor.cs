/*
 * Tints a spawn point's shared material with the team color of its enclosing Spawnmanager, once in
 * Awake and again every frame in Update, also in edit mode.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Spawning
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    [RequireComponent(typeof (MeshRenderer))]
    [RequireComponent(typeof (Spawnpoint))]
    [ExecuteInEditMode]
    public class AutoSpawnMaterialColor : MonoBehaviour
    {
        private Spawnmanager mSpawnmanager;

        [UsedImplicitly]
        private void Awake()
        {
            // Searches this GameObject, then its parents. The manager is found only here, so with
            // no manager Update stays idle for the object's lifetime.
            mSpawnmanager = GetComponentInParent<Spawnmanager>();
            if (mSpawnmanager == null)
            {
                return;
            }

            Renderer r = GetComponent<Renderer>();
            
            // sharedMaterial is the material asset itself, so every renderer using it gets the
            // same texture and color.
            r.sharedMaterial.mainTexture = Resources.Load<Texture2D>("white");
            // Team indexes TeamInfo directly, so it must lie between 0 and 7.
            r.sharedMaterial.color = TeamInfo.ResolveColor(mSpawnmanager.Team);
            r.sharedMaterial.SetColor("_Emission", TeamInfo.ResolveColor(mSpawnmanager.Team));
        }

        [UsedImplicitly]
        private void Update()
        {
            if (mSpawnmanager == null)
            {
                return;
            }

            Renderer r = GetComponent<Renderer>();
            
            r.sharedMaterial.color = TeamInfo.ResolveColor(mSpawnmanager.Team);
            r.sharedMaterial.SetColor("_Emission", TeamInfo.ResolveColor(mSpawnmanager.Team));
        }
    }
}
