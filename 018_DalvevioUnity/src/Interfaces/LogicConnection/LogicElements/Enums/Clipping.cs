/*
 * Panel clipping modes, numbered from None (0) to SoftClip (3); ILogicPanel.Clipping uses them.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums
{
  public enum Clipping
  {
    None,
    HardClip,
    AlphaClip,
    SoftClip
  }
}
