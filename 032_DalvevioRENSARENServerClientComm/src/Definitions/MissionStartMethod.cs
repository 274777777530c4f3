/*
 * Ways a mission can start, with explicit values 0 and 1.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public enum MissionStartMethod
  {
    ViaWorldmap = 0,
    DirectStart = 1
  }
}
