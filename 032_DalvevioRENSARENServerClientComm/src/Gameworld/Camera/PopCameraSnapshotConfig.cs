/*
 * Three independent flags for move, zoom and rotation, all on by default.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera
{
    public class PopCameraSnapshotConfig
    {
        public bool Move = true;
        public bool Zoom = true;
        public bool Rotation = true;
    }
}
