/*
 * Checks that the trajectory result stored on the source workspace reports success. A workspace
 * with no trajectory result fails instead of throwing.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class ValidTrajectoryExistsCondition : ASourceCondition
  {
    [UsedImplicitly]
    public ValidTrajectoryExistsCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      TrajectoryResult trajectoryResult = context.SourceWorkspace.TrajectoryResult;
      return trajectoryResult != null && trajectoryResult.WasSuccessfull;
    }
  }
}
