/*
 * Holds one shared instance of each trigger scope.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
  public static class TriggerScope
  {
    /// <summary>
    /// The scope constructors are internal, so code outside this assembly can reach the scopes only
    /// through these fields.
    /// </summary>
    public static readonly ITriggerScope All = new AllTriggerScope();
    public static readonly ITriggerScope Gamelogic = new GamelogicTriggerScope();
    public static readonly ITriggerScope Mission = new MissionTriggerScope();
  }
}
