/*
 * Selects at most one target, the activity's EntityForTargetSelection, and adds it only if
 * TargetSelectionCondition accepts it. The default TrueCondition and a null condition both let it
 * through. SelectionType is virtual so derived selections can report a different type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class InventoryTargetSelection : ASourceCalculation, IActivityTargetSelection
  {
    public IEntityCondition TargetSelectionCondition { get; set; }

    public InventoryTargetSelection()
    {
      TargetSelectionCondition = new TrueCondition();
    }

    [fsIgnore]
    public virtual ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.InventoryOwner; }
    }

    public override void ApplyTo(ActivityParameters activityContext)
    {
      // Without a chosen entity the method adds nothing.
      if (activityContext.EntityForTargetSelection != null)
      {
        if (TargetSelectionCondition != null
          && !TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(
            activityContext.EntityForTargetSelection, activityContext)))
        {
          return;
        }

        activityContext.AddTarget(activityContext.EntityForTargetSelection);
      }
    }
  }
}
