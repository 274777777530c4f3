/*
 * Camera modes. CenterBetweenActors is 0, so default(CameraMovement) is CenterBetweenActors, not
 * Default.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public enum CameraMovement
  {
    CenterBetweenActors,
    Default
  }
}
