/*
 * Checks whether a node is locked for FactionId. With NodeId set, the node is found in the node
 * graph by template reference; with NodeId 0, the source entity is used. The condition holds when
 * the LockedFactions of the chosen entity's NodeLockComponent contain FactionId. When no node
 * matches, the condition logs a warning and returns false.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class SpecificNodeIsLockedForFactionSourceCondition : ASourceCondition
  {
    public int FactionId { get; set; }
    public int NodeId { get; set; }

    [UsedImplicitly]
    public SpecificNodeIsLockedForFactionSourceCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters activityParameters)
    {
      // FactionId 0 fails before any node lookup, so no warning is logged in that case.
      if (FactionId == 0)
      {
        return false;
      }
      Entity target = null;

      // use preset node or source's node?
      if (NodeId != 0)
      {
        // Takes the first graph node whose TemplateReferenceComponent.Reference equals NodeId;
        // nodes lacking the component are skipped.
        IGraphNode graphNode = activityParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraph.GraphNodes.Where(a =>
        {
          TemplateReferenceComponent templateRef = null;

          if (!a.Entity.TryGetComponent(out templateRef))
          {
            return false;
          }

          return templateRef.Reference == NodeId;
        }).FirstOrDefault();

        if (graphNode == null)
        {
          Logger.Debug.Warning(
            string.Format("UnlockNodeForFactionsCalculation.GenerateCalculationResult(): Graphnode with TemplateReference {0} ({1} not found.", NodeId,
              GameLogicIDs.GetShortPropertyName(NodeId)));
          return false;
        }

        target = graphNode.Entity;
      }
      else
      {
        target = activityParameters.Source;
      }

      // A target without a NodeLockComponent, such as a source that is not a node, counts as not
      // locked.
      if (!target.TryGetComponent(out NodeLockComponent nodeLockComponent))
      {
        return false;
      }
      return nodeLockComponent.LockedFactions.Contains(FactionId);
    }
  }
}
