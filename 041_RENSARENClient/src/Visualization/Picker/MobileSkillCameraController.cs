/*
 * Switches the camera into a fixed view while an area-of-effect skill is being placed, and
 * restores it afterwards. Enter saves the camera settings, zooms smoothly and blocks player camera
 * input; Leave undoes those steps, so the two calls come in pairs.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.Client.Visualization.Picker;

public class MobileSkillCameraController : ISkillCameraController
{
    private readonly IUnityCameraController mCamera;
    private readonly ICameraControllerModule mCameraInputModule;
    private readonly IRuntimeGrid mGrid;

    public MobileSkillCameraController(IUnityCameraController camera,
        ICameraControllerModule cameraInputModule,
        IRuntimeGrid grid)
    {
        mCamera = camera;
        mCameraInputModule = cameraInputModule;
        mGrid = grid;
    }

    public void EnterAreaOfEffectSkill()
    {
        // The settings are saved first so that PopSettings in LeaveAreaOfEffectSkill can bring
        // back the view from before the zoom.
        mCamera.PushSettings();

        var mapSize = mGrid.GridDimensions;

        mCamera.ZoomToSmoothed(1f);

        mCameraInputModule.Enabled = false;
    }

    public void LeaveAreaOfEffectSkill()
    {
        mCameraInputModule.Enabled = true;
        mCamera.PopSettings();
    }
}
