/*
 * Checks whether a node offers a story battle. With NodeId set, the node is picked from the node
 * graph by matching its template reference to NodeId; with NodeId 0, the source entity itself is
 * used. The condition holds only when the chosen entity carries a StoryBattleComponent. A NodeId
 * with no matching node logs a warning and fails.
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
  public class BattleOnSpecificNodeIsAvailable : ASourceCondition
  {
    public int NodeId { get; set; }

    [UsedImplicitly]
    public BattleOnSpecificNodeIsAvailable()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters activityParameters)
    {
      Entity target = null;

      // use preset node or source's node?
      if (NodeId != 0)
      {
        // Linear scan over every graph node. Nodes without a TemplateReferenceComponent never
        // match, and when several nodes match, the first in graph order wins.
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
            string.Format("BattleOnSpecificNodeIsAvailable.GenerateCalculationResult(): Graphnode with TemplateReference {0} ({1} not found.", NodeId,
              GameLogicIDs.GetShortPropertyName(NodeId)));
          return false;
        }

        target = graphNode.Entity;
      }
      else
      {
        target = activityParameters.Source;
      }

      // Only the presence of the component counts; its contents are discarded.
      if (target.TryGetComponent<StoryBattleComponent>(out _))
      {
        return true;
      }

      return false;
    }
  }
}
