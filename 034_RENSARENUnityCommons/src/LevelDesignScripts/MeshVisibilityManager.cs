/*
 * Reference-counts shadow-casting overrides per MeshRenderer, so several callers can override one
 * renderer and the original mode returns only after the last of them resets. ChangeMode records
 * the renderer's mode the first time it sees it and counts each call. ResetMode counts down and
 * restores the mode at zero. Each ChangeMode call should be paired with one ResetMode call.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class MeshVisibilityManager : MonoBehaviour
    {
        private readonly Dictionary<MeshRenderer, MeshRendererSettings> mOldSettings = new Dictionary<MeshRenderer, MeshRendererSettings>();

        public void ChangeMode(MeshRenderer meshRenderer, UnityEngine.Rendering.ShadowCastingMode mode)
        {
            // The original mode is captured only on the first change, so later overrides cannot
            // overwrite the value that gets restored.
            if (!mOldSettings.TryGetValue(meshRenderer, out MeshRendererSettings settings))
            {
                settings = new MeshRendererSettings(meshRenderer.shadowCastingMode);
                mOldSettings[meshRenderer] = settings;
            }

            settings.ChangeCount++;
            meshRenderer.shadowCastingMode = mode;
        }

        public void ResetMode(MeshRenderer meshRenderer)
        {
            if (mOldSettings.TryGetValue(meshRenderer, out MeshRendererSettings settings))
            {
                settings.ChangeCount--;
                // Example: two ChangeMode calls give a count of 2, the first reset leaves the
                // override in place at 1, and the second reset restores the original at 0.
                if (settings.ChangeCount == 0)
                {
                    meshRenderer.shadowCastingMode = settings.ShadowCastingMode;
                }
            }
            else
            {
                Logger.Default.Error($"{nameof(MeshVisibilityManager)}.{nameof(ResetMode)}(): renderer {meshRenderer} not added!");
            }
        }

        /// <summary>
        /// The entry stays in the dictionary after a restore, so the next ChangeMode reuses the
        /// stored original mode.
        /// </summary>
        private class MeshRendererSettings
        {
            public readonly UnityEngine.Rendering.ShadowCastingMode ShadowCastingMode;
            public int ChangeCount;

            public MeshRendererSettings(UnityEngine.Rendering.ShadowCastingMode shadowCastingMode)
            {
                ShadowCastingMode = shadowCastingMode;
            }
        }


    }
}
