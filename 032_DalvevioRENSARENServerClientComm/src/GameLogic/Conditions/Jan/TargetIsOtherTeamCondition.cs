/*
 * Holds when at least one target is not on the source's team, as judged by IsSameTeamAs. An empty
 * target set fails.
 */
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class TargetIsOtherTeamCondition : ASourceCondition
  {
    public TargetIsOtherTeamCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      return context.TargetWorkspaces.Any(target =>
      {
        return !context.Source.IsSameTeamAs(target.Key);
      });
    }
  }
}
