/*
 * Side-stepping preview options; both default to false.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class SideSteppingFlags
    {
        public bool SideStepInSkillPreview { get; set; }

        public bool AimAtTarget { get; set; }
    }
}
