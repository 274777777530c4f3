/*
 * Saves the camera's current state onto the controller's snapshot stack, to be restored later by
 * the matching pop item.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Items
{
    public class PushCameraSnapshotVisualizationItem : AVisualizationItem
    {
        IUnityCameraController mCamera;

        public PushCameraSnapshotVisualizationItem(IUnityCameraController camera)
        {
            mCamera = camera;
        }

        public override void Execute()
        {
            mCamera.PushSnapshot();
        }
    }
}
