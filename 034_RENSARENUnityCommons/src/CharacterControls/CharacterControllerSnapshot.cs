/*
 * Plain data holder for character controller state: an animator layer, animator changes, aiming
 * and side-stepping flags, and bark-on-idle switches.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class CharacterControllerSnapshot
    {
        public int Layer { get; set; } = -1;

        public List<IAnimatorChange> AnimatorChanges { get; set; } = new List<IAnimatorChange>();

        public bool IsAiming;

        public bool IsSideStepping;

        public bool[] BarkOnIdleEnabled { get; set; }
    }
}
