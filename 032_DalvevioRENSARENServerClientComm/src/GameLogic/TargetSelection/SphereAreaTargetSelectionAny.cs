/*
 * Sphere area selection that hands a TrueCondition to its base constructor.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class SphereAreaTargetSelectionAny : AnSphereAreaTargetSelection
  {
    public SphereAreaTargetSelectionAny() : base(new TrueCondition())
    {

    }
  }
}
