/*
 * Area of effect display modes. None is 0 and so is the default.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public enum AreaOfEffectVisualization
  {
    None,
    Sphere,
    Tiles,
    Wave
  }
}
