/*
 * Blends color-grading lookup textures between timed snapshots and hands the result to an
 * IPostProcessingAccess component on the same GameObject. With one snapshot, its texture is passed
 * on directly. With more, the earlier and later textures are rendered through RenderMaterial into
 * a temporary render texture and read back into a single reused texture.
 */
using System;
using System.Collections.Generic;
using RENSAREN.UnityCommons.DayNightCycle;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.Content.DayNightCycle {
    public class DayNightCyclePostprocessingController : MonoBehaviour, IDayNightCycleController {

        [Header("Time Of Day Snapshots")]
        public List<Snapshot> PostprocessingSnapshots = new List<Snapshot>();
        
        [Header("LUT Settings")]
        public int LutWidth = 256;
        public int LutHeight = 16;
        public TextureFormat LutFormat = TextureFormat.RGB24;
        [NonSerialized]
        private Texture2D mInterpolatedLut;

        /// <summary>
        /// Created on first use at LutWidth by LutHeight, so those settings must be set before
        /// then; later changes to them do not resize it.
        /// </summary>
        public Texture2D InterpolatedLut {
            get {
                if (mInterpolatedLut != null) {
                    return mInterpolatedLut;
                }

                mInterpolatedLut = new Texture2D(LutWidth, LutHeight, LutFormat, false);
                mInterpolatedLut.anisoLevel = 0;
                return mInterpolatedLut;
            }
        }

        [Space]
        public string MaterialParameterAfter = "After";
        public string MaterialParameterBlendFactor = "BlendFactor";
        public RenderTextureFormat RenderFormat = RenderTextureFormat.Default;

        public Material RenderMaterial;

        private IPostProcessingAccess mPostProcessing;

        private IPostProcessingAccess PostProcessing {
            // Found on the same GameObject on first access and cached.
            get { return mPostProcessing ?? (mPostProcessing = GetComponent<IPostProcessingAccess>()); }
        }

        public void SetTimeOfDay(float timeOfDay) {
            // With no snapshots, the current LUT is left unchanged.
            if (PostprocessingSnapshots.Count <= 0) {
                return;
            }

            if (PostprocessingSnapshots.Count == 1) {
                var snapshot = PostprocessingSnapshots[0];
                ApplySettings(snapshot.Lut);
                return;
            }

            Snapshot before, after;
            var lerpProgress = DayNightCycleHelper.Lookup(PostprocessingSnapshots, timeOfDay, out before, out after);
            var temp = RenderTexture.GetTemporary(LutWidth, LutHeight, 0, RenderFormat);
      
            RenderMaterial.SetFloat(MaterialParameterBlendFactor, lerpProgress);
            RenderMaterial.SetTexture(MaterialParameterAfter, after.Lut);
 
            Graphics.Blit(before.Lut, temp, RenderMaterial);

            // ReadPixels reads from the active render texture, so temp is made active, copied into
            // the interpolated LUT, and then released.
            RenderTexture.active = temp;
            InterpolatedLut.ReadPixels(new Rect(0, 0, LutWidth, LutHeight), 0, 0);
            InterpolatedLut.Apply(false);
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(temp);

            // The same texture object is passed on every call; only its pixels change.
            ApplySettings(InterpolatedLut);
        }

        private void ApplySettings(Texture2D lut) {
            PostProcessing.SetLUT(lut);
            
        }

        [Serializable]
        public class Snapshot : IDayNightCycleSnapshot {
            [Range(0, 24)]
            public float Daytime;
            public Texture2D Lut;

            float IDayNightCycleSnapshot.Daytime { get { return Daytime; } }
        }
    }
}
