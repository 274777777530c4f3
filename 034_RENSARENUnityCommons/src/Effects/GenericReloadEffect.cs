/*
 * Spawns an optional shell prefab at the Source's "shelleject" anchor, copying its position and
 * rotation, and reports completion in the same call.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    internal class GenericReloadEffect : AVisualEffect
    {
        [UsedImplicitly] public GameObject ShellPrefab;

        protected override void Execute()
        {
            if (ShellPrefab != null)
            {
                Transform shellEjectT = this.VisualEffectParameters.Source.Anchors.Get("shelleject");
                GameObject shell = Instantiate(ShellPrefab);

                if (shell != null)
                {
                    shell.transform.position = shellEjectT.position;
                    shell.transform.rotation = shellEjectT.rotation;
                }
            }

            // Completion is reported whether or not a shell was spawned.
            OwningTimeline.EffectFinished(this);
        }
    }
}
