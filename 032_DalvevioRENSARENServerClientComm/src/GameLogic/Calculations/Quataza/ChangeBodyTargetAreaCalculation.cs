/*
 * Source calculation that overwrites the activity's target area with a fixed id, which defaults to
 * the legs target area unless set otherwise.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class ChangeBodyTargetAreaCalculation : ASourceCalculation
  {
    public int TargetAreaId { get; set; } = GameLogicIDs.TargetAreas.Legs;
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      activityParameters.TargetAreaId = TargetAreaId;
    }
  }
}
