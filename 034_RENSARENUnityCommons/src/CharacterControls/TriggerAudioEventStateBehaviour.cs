/*
 * When the base behaviour applies its change, publishes the configured audio event through the
 * nearest AnUnityEntityController.
 */
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class TriggerAudioEventStateBehaviour : AnApplyOnStateBehaviour
    {
        public string AudioEvent;

        protected override void ApplyChange(Animator animator)
        {
            // Searches the Animator's own object first, then its ancestors. If none is found, an
            // error is logged and no event is sent.
            var characterEntityController = animator.GetComponentInParent<AnUnityEntityController>();
            if (characterEntityController != null)
            {
                characterEntityController.PublishAudioEvent(AudioEvent);
            }
            else
            {
                Logger.Default.Error($"{nameof(TriggerAudioEventStateBehaviour)}.{nameof(ApplyChange)}(): Couldn't send audio event '{AudioEvent}'");
            }
        }
    }
}
