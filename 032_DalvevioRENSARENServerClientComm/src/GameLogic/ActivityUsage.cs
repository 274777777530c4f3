/*
 * Ways an activity can be invoked, with Run as the default value 0.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public enum ActivityUsage
  {
    Run,
    DryRun,
    BaseCostsAndConditions
  }
}
