/*
 * Loads the shoot sound named by the weapon definition in the effect context. When it loads and a
 * target object exists, it places a short-lived object at the target's position. The effect
 * finishes in the same call.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class PlayWeaponClickSoundEffect : AVisualEffect
    {
        protected override void Execute()
        {
            // A missing controller gives a null target, and then no object is placed.
            var targetGameObject = this.TargetObjectController != null ? this.TargetObjectController.GameObject : null;
            var weaponDefinition = VisualEffectParameters.Context.Get<WeaponDefinitionComponent>();
            PlayClickSound(targetGameObject, weaponDefinition);
            FinishEffect();
        }

        private void PlayClickSound(GameObject targetGameObject, WeaponDefinitionComponent weaponDefinition)
        {
            // A missing weapon definition and an empty ShootSound both end in the warning at the
            // bottom.
            if (weaponDefinition != null && !string.IsNullOrEmpty(weaponDefinition.ShootSound))
            {
                var sound = Resources.Load(weaponDefinition.ShootSound, typeof(AudioClip)) as AudioClip;
                if (sound != null)
                {
                    if(targetGameObject != null)
                    {
                        var temporaryAudioGameObject = new GameObject("3DSoundOrigin");
                        temporaryAudioGameObject.transform.position = targetGameObject.transform.position;
                        // The lifetime is the clip's length plus 0.01 s; for example, a 0.4 s clip
                        // keeps the object for 0.41 s.
                        Destroy(temporaryAudioGameObject, sound.length + 0.01f);
                    }
                    Logger.Default.Error($"{nameof(PlayWeaponClickSoundEffect)} isn't compatible with new audio system. Please fix!");
                }
                else
                {
                    Debug.LogWarning($"could not load {weaponDefinition.ShootSound}.");
                }
            }
            else
            {
                Debug.LogWarning($"weaponDefinition.ShootSound IsNullOrEmpty for {this.VisualEffectParameters.Source.GameObject}.");
            }
        }
    }
}
