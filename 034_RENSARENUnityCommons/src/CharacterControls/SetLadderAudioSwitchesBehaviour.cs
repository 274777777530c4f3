/*
 * On ApplyChange, probes the grid geometry in front of the character and sets the controller's
 * surfacetype audio switch to the surface type of the first ladder-relevant level material found.
 * Without a CharacterController component nothing is probed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using static RENSAREN.UnityCommons.Visualization.Utilities.Layer;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetLadderAudioSwitchesBehaviour : AnApplyOnStateBehaviour
    {
        protected override void ApplyChange(Animator animator)
        {
            CharacterController controller = animator.GetComponent<CharacterController>();
            if (controller == null)
            {
                return;
            }

            // The ray starts half a unit above the transform position and reaches one unit
            // forward, limited to the grid collider layer.
            Vector3 rayOffign = new Vector3(0, 0.5f, 0);

            int gridLayer = GridCollider.GetMask();
            Vector3 rayDir = animator.transform.forward;
            // RaycastAll does not sort its hits, so "first" below means first in array order, not
            // the nearest.
            var hits = Physics.RaycastAll(animator.transform.position + rayOffign, rayDir, 1f, gridLayer);
            foreach (var hit in hits)
            {
                var gameLogicParams = hit.collider.GetComponentInParent<GameLogicParametersHolder>();
                // Hits without a parameter holder, or with a HeightConquer other than Default, are
                // skipped.
                if (gameLogicParams != null && gameLogicParams.HeightConquer == HeightConquerType.Default)
                {
                    var materialHolder = hit.collider.GetComponentInParent<LogicLevelMaterialHolder>();
                    if (materialHolder != null && materialHolder.Material != null)
                    {
                        controller.SetAudioSwitch(AudioParameters.surfacetype, materialHolder.Material.SurfaceType);
                        return;
                    }

                    // A qualifying hit without a material still ends the search, leaving the
                    // switch unchanged.
                    break;
                }
            }
        }
    }
}
