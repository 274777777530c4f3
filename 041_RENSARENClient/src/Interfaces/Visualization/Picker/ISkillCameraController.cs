/*
 * Switches the camera into and out of area-of-effect skill mode.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISkillCameraController
    {
        void EnterAreaOfEffectSkill();

        void LeaveAreaOfEffectSkill();
    }
}
