using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class ChangeBodyTargetAreaCalculation : ASourceCalculation
  {
    /// <summary>
    /// The default area id is used unless set from data.
    /// </summary>
    public int TargetAreaId { get; set; } = 2621443;
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      activityParameters.TargetAreaId = TargetAreaId;
    }
  }
}
