/*
 * Blends the scene's skybox faces and fog color between timed snapshots at play time. OnEnable
 * clones the current skybox material and gives it one small texture per face, keyed by the shader
 * property names in TextureBlendSettings. The first SetTimeOfDay call swaps that clone in as the
 * skybox. Each call then lerps the fog color and renders every face's earlier and later snapshot
 * textures through RenderMaterial into the matching texture. OnDisable destroys those textures,
 * restores the original skybox if it was swapped, and removes the optional debug cube.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.DayNightCycle;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Content.DayNightCycle {
    public class DayNightCycleLightingSettingsController : MonoBehaviour, IDayNightCycleController {
        /// <summary>
        /// Maps each skybox shader texture property to the snapshot field that supplies it, so
        /// setup and blending loop over the same six faces.
        /// </summary>
        public static readonly Dictionary<string, Func<Snapshot, Texture2D>> TextureBlendSettings =
            new Dictionary<string, Func<Snapshot, Texture2D>>() {
                {"_FrontTex", (s) => s.Front},
                {"_BackTex", (s) => s.Back},
                {"_LeftTex", (s) => s.Left},
                {"_RightTex", (s) => s.Right},
                {"_UpTex", (s) => s.Up},
                {"_DownTex", (s) => s.Down},
            };

        [Header("Daytime Snapshot")] 
        public List<Snapshot> DaytimeSnapshots = new List<Snapshot>();

        [Header("Blend Settings")] 
        public string MaterialParameterAfter = "After";
        public string MaterialParameterBlendFactor = "BlendFactor";
        public RenderTextureFormat RenderFormat = RenderTextureFormat.Default;

        [Header("Texture Settings")] 
        public int TextureWidth = 32;
        public int TextureHeight = 32;
        public TextureFormat TextureFormat = TextureFormat.RGB24;

        public Material RenderMaterial;

        [System.NonSerialized]
        private Material mOriginalMaterial;

        [System.NonSerialized]
        private Material mBlendedMaterial;

        private readonly Dictionary<string, Texture2D> mBlendedTextures = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Tracks whether the skybox was swapped, so OnDisable restores the original only in that
        /// case.
        /// </summary>
        [System.NonSerialized]
        private bool mBlendedMaterialSet;

        [Header("Debug")]
        public bool SpawnDebugCube;

        private GameObject mDebugCube;

        public void SetTimeOfDay(float timeOfDay) {
            if (!Application.isPlaying) {
                Logger.Default.Error(string.Format("{0}: Cannot change light settings outside of playmode!",
                    "DayNightCycleLightingSettingsController"));
                return;
            }

            if (!mBlendedMaterialSet) {
                /// NOTE: Make sure to always preserve render settings outside of the playmode.

                mBlendedMaterialSet = true;
                RenderSettings.skybox = mBlendedMaterial;
            }

            Snapshot before, after;
            var lerpProgress = DayNightCycleHelper.Lookup(DaytimeSnapshots, timeOfDay, out before, out after);

            RenderSettings.fogColor = Color.Lerp(before.FogColor, after.FogColor, lerpProgress);

            foreach (var setting in TextureBlendSettings) {
                Texture2D mix;
                if (mBlendedTextures.TryGetValue(setting.Key, out mix)) {
                    // Each face is rendered at its mix texture's own size, TextureWidth by
                    // TextureHeight, so snapshot textures of any size are scaled to it.
                    var temp = RenderTexture.GetTemporary(mix.width, mix.height, 0, RenderFormat);
                    Texture2D beforeTexture = setting.Value.Invoke(before);
                    Texture2D afterTexture = setting.Value.Invoke(after);
                    RenderMaterial.SetFloat(MaterialParameterBlendFactor, lerpProgress);
                    RenderMaterial.SetTexture(MaterialParameterAfter, afterTexture);

                    Graphics.Blit(beforeTexture, temp, RenderMaterial);
                    // ReadPixels copies from the active render texture, so temp must be made
                    // active first. The active target is then cleared and temp released before the
                    // next face.
                    RenderTexture.active = temp;
                    mix.ReadPixels(new Rect(0, 0, mix.width, mix.height), 0, 0);
                    // Uploads the read pixels to the GPU without rebuilding mipmaps.
                    mix.Apply(false);
                    RenderTexture.active = null;
                    RenderTexture.ReleaseTemporary(temp);
                }
            }
        }

        private void OnEnable() {
            mOriginalMaterial = RenderSettings.skybox;
            // Works on a copy, so writing blended textures never changes the original skybox
            // material asset.
            mBlendedMaterial = Instantiate(mOriginalMaterial);

            foreach (var setting in TextureBlendSettings) {
                var tex = new Texture2D(TextureWidth, TextureHeight, TextureFormat, false, false);
                mBlendedTextures[setting.Key] = tex;
                mBlendedMaterial.SetTexture(setting.Key, tex);
            }

            if (SpawnDebugCube) {
                mDebugCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                mDebugCube.GetComponent<Renderer>().material = mBlendedMaterial;
                mDebugCube.name = "DayNightCycleLightingSettingsController";
            }
        }

        private void OnDisable() {
            foreach (var blendedTexture in mBlendedTextures) {
                Destroy(blendedTexture.Value);
            }

            mBlendedTextures.Clear();

            if (mBlendedMaterialSet) {
                RenderSettings.skybox = mOriginalMaterial;
                mBlendedMaterialSet = false;
            }

            if (mDebugCube != null) {
                Destroy(mDebugCube);
            }
        }

        [Serializable]
        public class Snapshot : IDayNightCycleSnapshot{
            [Range(0, 24)]
            public float Daytime;
            public Texture2D Front;
            public Texture2D Back;
            public Texture2D Left;
            public Texture2D Right;
            public Texture2D Up;
            public Texture2D Down;
            public Color FogColor;
    
            float IDayNightCycleSnapshot.Daytime { get { return Daytime; } }
        }
    }
}
