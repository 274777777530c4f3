/*
 * Picks a reload clip named by the weapon definition in the effect context, falling back to the
 * inspector clip. In the same call it ends by reporting itself finished to its owning timeline.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class PlayRealoadSoundEffect : AVisualEffect
    {
        public AudioClip FallbackAudioClip;

        protected override void Execute()
        {
            AudioClip sound = FallbackAudioClip;

            var weaponDefinition = VisualEffectParameters.Context.Get<WeaponDefinitionComponent>();
            if (weaponDefinition != null && !string.IsNullOrEmpty(weaponDefinition.ReloadSound))
            {
                // A load that fails gives null here and replaces the fallback, so nothing below
                // runs even when FallbackAudioClip is set.
                sound = Resources.Load(weaponDefinition.ReloadSound, typeof(AudioClip)) as AudioClip;
            }

            if (sound != null)
            {
                if (TargetObjectController == null || TargetObjectController.GameObject == null)
                {
                    // The temporary object sits at the target world position and lives for the
                    // clip's length plus 0.01 s.
                    var temporaryAudioGameObject = new GameObject("3DSoundOrigin");
                    temporaryAudioGameObject.transform.position = VisualEffectParameters.TargetWorldPosition;
                    Destroy(temporaryAudioGameObject, sound.length + 0.01f);
                }
                Logger.Default.Error($"{nameof(PlayRealoadSoundEffect)} isn't compatible with new audio system. Please fix!");
            }
            OwningTimeline.EffectFinished(this);
        }
    }
}
