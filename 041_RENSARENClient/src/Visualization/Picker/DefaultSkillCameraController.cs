/*
 * Camera behaviour for area-of-effect skills: entering saves the current camera settings and zooms
 * smoothly to 1, and leaving restores the saved settings. Calls must be paired so each push is
 * matched by a pop.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.Client.Visualization.Picker
{
    public class DefaultSkillCameraController : ISkillCameraController
    {
        private readonly IUnityCameraController mCamera;
        private readonly IRuntimeGrid mGrid;

        public DefaultSkillCameraController(IUnityCameraController camera, IRuntimeGrid grid)
        {
            mCamera = camera;
            mGrid = grid;
        }

        public void EnterAreaOfEffectSkill()
        {
            // Settings are saved before the zoom, so PopSettings in LeaveAreaOfEffectSkill returns
            // to the view from before the zoom.
            mCamera.PushSettings();
            mCamera.ZoomToSmoothed(1f);
        }

        public void LeaveAreaOfEffectSkill()
        {
            mCamera.PopSettings();
        }
    }
}
