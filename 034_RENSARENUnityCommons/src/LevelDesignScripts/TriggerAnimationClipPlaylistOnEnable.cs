/*
 * On enable, calls PlayClip on the assigned AnimationClipPlaylist. With none assigned, it logs an
 * error and disables this component.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class TriggerAnimationClipPlaylistOnEnable : MonoBehaviour
    {
        public AnimationClipPlaylist TargetAnimationClipPlaylist;

        void OnEnable()
        {
            if (TargetAnimationClipPlaylist == null)
            {
                Debug.LogError("TargetAnimationClipPlaylist is null!");
                enabled = false;
                return;
            }

            TargetAnimationClipPlaylist.PlayClip();
        }
    }
}
