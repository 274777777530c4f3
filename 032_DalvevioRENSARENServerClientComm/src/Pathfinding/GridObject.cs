/*
 * Collects the small pluggable pieces a grid pathfinder is built from: a distance function, cell
 * conditions that test a cell for an entity, factories that bind those conditions to a source
 * entity, link conditions on height and walkability, two rules for whether a distance fits a
 * movement range, and three search loggers. The loggers share one call protocol. SearchPathStart
 * opens a search, CurrentOpenList begins each iteration, ExpandExamineLink opens a link record
 * that the later Expand calls fill in, and Finish closes the search. The object logger depends on
 * this order, because it writes into whichever iteration and link it created last.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{ 

  /// <summary>
  /// The result comes wholly from IntVector2D.CalculateCustomDistance; this class adds no scaling
  /// or rounding.
  /// </summary>
  public class AreaDistanceCalculation : IAreaDistanceCalculation
  {
    public float CalculateDistance(IntVector2D @from, IntVector2D to)
    {
      return from.CalculateCustomDistance(to);
    }
  }


  /// <summary>
  /// A null-object condition that accepts every cell whatever the entity, so no cell is filtered
  /// out.
  /// </summary>
  public class CellAlwaysValidCondition : ICellValidCondition
  {
    public bool IsFulfilledBy(IRuntimeGridCell testee)
    {
      return true;
    }
  }

  /// <summary>
  /// True for cells that block the given entity, the inverse of IsCellFreeForMovementCondition. The
  /// entity is captured at construction and passed to every test.
  /// </summary>
  public class IsCellBlockedForMovementCondition : ICellValidCondition
  {
    private Gameworld.Entities.Entity mEntity;

    public IsCellBlockedForMovementCondition(Gameworld.Entities.Entity entity)
    {
      mEntity = entity;
    }

    public bool IsFulfilledBy(IRuntimeGridCell cell)
    {
      return cell.IsBlockedForMovement(mEntity);
    }
  }



  /// <summary>
  /// Builds one condition bound to the source entity. Instantiate returns a new factory, not this
  /// instance.
  /// </summary>
  public class IsCellBlockedForMovementConditionFactory : ICellValidConditionFactory
  {
    public ICellValidCondition Create(Gameworld.Entities.Entity source)
    {
      return new IsCellBlockedForMovementCondition(source);
    }

    public object Instantiate()
    {
      return new IsCellBlockedForMovementConditionFactory();
    }
  }

  /// <summary>
  /// Passes cells the entity itself can move onto. Unlike the team perception variant, it ignores
  /// other team members.
  /// </summary>
  public class IsCellFreeForMovementCondition : ICellValidCondition
  {
    private readonly Gameworld.Entities.Entity mEntity;

    public IsCellFreeForMovementCondition(Gameworld.Entities.Entity entity)
    {
      mEntity = entity;
    }

    public bool IsFulfilledBy(IRuntimeGridCell cell)
    {
      return !cell.IsBlockedForMovement(mEntity);
    }
  }

 
  /// <summary>
  /// Same pattern as the blocked factory: Create binds the source entity, and Instantiate yields a
  /// separate factory object.
  /// </summary>
  public class IsCellFreeForMovementConditionFactory : ICellValidConditionFactory
  {
    public ICellValidCondition Create(Gameworld.Entities.Entity source)
    {
      return new IsCellFreeForMovementCondition(source);
    }

    public object Instantiate()
    {
      return new IsCellFreeForMovementConditionFactory();
    }
  }

  /// <summary>
  /// Stricter than IsCellFreeForMovementCondition: a cell passes only if it blocks neither the
  /// entity nor any member of the entity's team.
  /// </summary>
  public class IsCellFreeForMovementTeamPerceptionCondition : ICellValidCondition
  {
    private readonly Gameworld.Entities.Entity mEntity;
    private readonly GameLogic.Components.TeamComponent mTeamComponent;

    public IsCellFreeForMovementTeamPerceptionCondition(Gameworld.Entities.Entity entity)
    {
      mEntity = entity;
      // The component is looked up once here, but its Team and Members are read again on every
      // test, so later membership changes are seen.
      mTeamComponent = mEntity.GetComponent<GameLogic.Components.TeamComponent>();
    }

    public bool IsFulfilledBy(IRuntimeGridCell cell)
    {
      // The entity's own check comes first, so a cell blocked for it is rejected without walking
      // the team.
      if (cell.IsBlockedForMovement(mEntity))
      {
        return false;
      }

      // A single blocking member fails the cell. An empty member list leaves the result to the
      // check above.
      foreach (Gameworld.Entities.Entity member in mTeamComponent.Team.Members)
      {
        if (cell.IsBlockedForMovement(member))
        {
          return false;
        }
      }

      return true;
    }
  }

  /// <summary>
  /// Factory for the team-aware condition. Each Create reads the source's team component at that
  /// moment.
  /// </summary>
  public class IsCellFreeForMovementTeamPerceptionConditionFactory : ICellValidConditionFactory
  {
    public ICellValidCondition Create(Gameworld.Entities.Entity source)
    {
      return new IsCellFreeForMovementTeamPerceptionCondition(source);
    }

    public object Instantiate()
    {
      return new IsCellFreeForMovementTeamPerceptionConditionFactory();
    }
  }

  /// <summary>
  /// Tests whether a link's height step can be overcome with the thresholds from the entity's
  /// movement component, adjusted by the chosen restriction.
  /// </summary>
  public class IsLinkHeightVincibleCondition : ILinkValidCondition
  {
    private readonly Gameworld.Levelrepresentation.IVincibleHeights mVincibleHeights;
    public IsLinkHeightVincibleCondition(Gameworld.Entities.Entity entity, PathfindingLinkHeightRestriction restriction)
    {
      GameLogic.Components.MovementComponent movementComponent;
      // Without an entity or a movement component, the field stays null and every link then
      // passes.
      if (entity == null || !entity.TryGetComponent(out movementComponent))
      {
        return;
      }

      // Each named restriction maps to its own factory method over the same base thresholds. Any
      // other value falls to the default set.
      switch (restriction)
      {
        case PathfindingLinkHeightRestriction.CarryingBody:
          mVincibleHeights = Gameworld.Levelrepresentation.GameObstacleThresholdsFactory.CreateCarryingBody(movementComponent.ObstacleThresholds).VincibleHeights;
          break;
        case PathfindingLinkHeightRestriction.CannotClimbUp:
          mVincibleHeights = Gameworld.Levelrepresentation.GameObstacleThresholdsFactory.CreateCannotClimbUp(movementComponent.ObstacleThresholds).VincibleHeights;
          break;
        case PathfindingLinkHeightRestriction.Prone:
          mVincibleHeights = Gameworld.Levelrepresentation.GameObstacleThresholdsFactory.CreateProne(movementComponent.ObstacleThresholds).VincibleHeights;
          break;
        default:
          mVincibleHeights = Gameworld.Levelrepresentation.GameObstacleThresholdsFactory.CreateDefault(movementComponent.ObstacleThresholds).VincibleHeights;
          break;
      }
    }
    public bool IsFulfilledBy(IRuntimeGridLink testee)
    {
      // The field is null only when the constructor returned early, which makes the condition a
      // pass-through.
      if (mVincibleHeights == null)
      {
        return true;
      }

      //Store the Cellproperies of the link in local variable to avoid Deferences
      Gameworld.Levelrepresentation.CellWalkableType link_walkableType = testee.WalkableType;
      Gameworld.Levelrepresentation.HeightConquerType link_heightConquerType = testee.HeightConquerType;
      Gameworld.Levelrepresentation.CellCutCornerType link_CutCornerType = testee.CutCornerType;
      Gameworld.Levelrepresentation.DirectionType link_Direction = testee.Direction;
      float link_FromCell_Height = testee.FromCell.Height;
      float link_Cell_Height = testee.Cell.Height;
      float link_Height = testee.Height;

      // Past the null check above, the entity's own heights are the value used.
      Gameworld.Levelrepresentation.IVincibleHeights checkedHeight =
        mVincibleHeights ??
        testee.Cell.GridTresholds.VincibleHeights;

      // The link counts as reachable only when IsHeightVincible reports Walkable. Any other
      // walkable type it returns fails the link.
      bool reachable = Gameworld.Map.RuntimeReachability.IsHeightVincible(
        link_walkableType,
        link_heightConquerType,
        link_CutCornerType,
        link_Direction,
        link_FromCell_Height,
        link_Cell_Height,
        link_Height,
        checkedHeight) == Gameworld.Levelrepresentation.CellWalkableType.Walkable;

      return reachable;

    }
  }

  /// <summary>
  /// A plain test on the link's own walkable type that ignores heights and the entity.
  /// </summary>
  public class IsLinkWalkableCondition : ILinkValidCondition
  {
    public bool IsFulfilledBy(IRuntimeGridLink testee)
    {
      return testee.WalkableType == Gameworld.Levelrepresentation.CellWalkableType.Walkable;
    }
  }

  /// <summary>
  /// A do-nothing logger for when no trace is wanted. Every callback is empty, it holds no state,
  /// and Clear has nothing to drop.
  /// </summary>
  public class NullPathfindingLogger : IPathfindingLogger
  {

    public void SearchPathStart(IntVector2D start, IntVector2D end, float movementRange)
    {
    }

    public void Finish()
    {
    }

    public void NodeToExpand(ref Node node)
    {
    }

    public void CantExpand(ref Node node)
    {
    }

    public void ExpandExamineLink(IRuntimeGridLink link)
    {
    }

    public void ExpandingNode(ref Node node)
    {
    }

    public void ExpandAlreayOnClosedlist(IRuntimeGridLink link)
    {
    }

    public void ExpandCellValidation(IRuntimeGridLink link, ICellValidCondition cellOkayToMoveOnCondition, bool cellOkay)
    {
    }

    public void ExpandNotWalkable(IRuntimeGridLink link)
    {
    }

    public void ExpandNewNode(ref Node node)
    {
    }

    public void ExpandNewNodePathCostCalculation(GameLogic.Components.Pathfinding.IPathCostCalculation costCalculation, float result)
    {
    }

    public void ExpandReplacedNode(ref Node newNode, ref Node newParent)
    {
    }

    public void CurrentOpenList(NodeList openList)
    {
    }

    public void ExpandNewNodeMovementRangeCost(GameLogic.Components.Pathfinding.IPathCostCalculation pathCostCalculation, float result)
    {
    }

    public void ExpandDistanceNotReachable(IRuntimeGridLink link)
    {
    }

    public void Clear()
    {
    }
  }

  /// <summary>
  /// Records each search as an object tree (log, iterations, examined links) for later inspection,
  /// kept in a list shared by all instances.
  /// </summary>
  public class ObjectPathfindingLogger : IPathfindingLogger
  {
    /// <summary>
    /// Static, so logs from every instance go into one list, and Clear on any instance empties it
    /// for all.
    /// </summary>
    private static readonly List<PathfindingLog> sLogs = new List<PathfindingLog>();
    /// <summary>
    /// Trimming happens before the add and removes one entry only when the count already exceeds
    /// this value. So the list settles at logsToKeep + 1. With 3: at 4 logs the oldest is dropped
    /// and the new one added, leaving 4.
    /// </summary>
    private readonly int mLogsToKeep;
    private PathfindingLog.PathfindingIteration mCurrentIteration;
    private PathfindingLog.PathfindingIteration.ExpandLink mCurrentLink;
    private PathfindingLog mCurrentLog;

    public static IEnumerable<PathfindingLog> Logs
    {
      get { return sLogs; }
    }

    public ObjectPathfindingLogger(int logsToKeep)
    {
      mLogsToKeep = logsToKeep;
    }

    /// <summary>
    /// mCurrentIteration is reset only by Finish, so a previous search should be finished before a
    /// new one starts.
    /// </summary>
    public void SearchPathStart(IntVector2D start, IntVector2D end, float movementRange)
    {
      mCurrentLog = new PathfindingLog
      {
        Start = start,
        End = end,
        MovementRange = movementRange
      };
      if (sLogs.Count > mLogsToKeep)
      {
        sLogs.RemoveAt(0);
      }
      sLogs.Add(mCurrentLog);
    }

    public void Finish()
    {
      FinishCurrentIteration();
      mCurrentIteration = null;
      mCurrentLog = null;
      mCurrentLink = null;
    }

    /// <summary>
    /// Relies on CurrentOpenList having run first, since that creates mCurrentIteration. Before it,
    /// the field is null. The same holds for CantExpand and ExpandExamineLink.
    /// </summary>
    public void NodeToExpand(ref Node node)
    {
      mCurrentIteration.CurrentNode = node;
    }

    public void CantExpand(ref Node node)
    {
      mCurrentIteration.CanExpand = false;
    }

    /// <summary>
    /// Each examined link gets its own record in the current iteration. The Expand callbacks that
    /// follow write into this record until the next link is examined.
    /// </summary>
    public void ExpandExamineLink(IRuntimeGridLink link)
    {
      mCurrentLink = new PathfindingLog.PathfindingIteration.ExpandLink
      {
        Link = link
      };
      mCurrentIteration.Links.Add(mCurrentLink);
    }

    public void ExpandingNode(ref Node node)
    {
    }

    public void ExpandAlreayOnClosedlist(IRuntimeGridLink link)
    {
    }

    public void ExpandCellValidation(IRuntimeGridLink link, ICellValidCondition cellOkayToMoveOnCondition, bool cellOkay)
    {
      mCurrentLink.CellValid = cellOkay;
      mCurrentLink.CellValidation = cellOkayToMoveOnCondition;
    }

    public void ExpandNotWalkable(IRuntimeGridLink link)
    {
      mCurrentLink.NotWalkable = true;
    }

    public void ExpandNewNode(ref Node node)
    {
      mCurrentLink.NewNode = node;
    }

    public void ExpandNewNodePathCostCalculation(GameLogic.Components.Pathfinding.IPathCostCalculation costCalculation, float result)
    {
      mCurrentLink.PathCostCalculations.Add(new PathfindingLog.PathfindingIteration.ExpandLink.PathCostResult() {
        Calculation = costCalculation, Result = result});
    }

    /// <summary>
    /// Only the new parent is stored; newNode is not kept in the record.
    /// </summary>
    public void ExpandReplacedNode(ref Node newNode, ref Node newParent)
    {
      mCurrentLink.NewParent = newParent;
    }

    /// <summary>
    /// Marks the start of an iteration. The previous iteration is sorted, then a new one is created
    /// and filled with a snapshot of the open list's values. This requires SearchPathStart to have
    /// set mCurrentLog.
    /// </summary>
    public void CurrentOpenList(NodeList openList)
    {
      FinishCurrentIteration();
      mCurrentIteration = new PathfindingLog.PathfindingIteration();
      mCurrentLog.Iterations.Add(mCurrentIteration);
      mCurrentIteration.OpenList.AddRange(openList.Values);
    }

    /// <summary>
    /// Sorting happens when an iteration closes, so each stored open list is ordered by estimated
    /// total cost, lowest first. Nothing happens before the first iteration.
    /// </summary>
    private void FinishCurrentIteration()
    {
      if (mCurrentIteration != null)
      {
        mCurrentIteration.OpenList.Sort(ByEstimatedTotalCost);
      }
    }

    /// <summary>
    /// Ascending order using the float comparison, e.g. costs 7, 3 and 5 end up as 3, 5, 7.
    /// </summary>
    private static int ByEstimatedTotalCost(Node x, Node y)
    {
      return x.EstimatedTotalCost.CompareTo(y.EstimatedTotalCost);
    }

    /// <summary>
    /// Kept apart from PathCostCalculations, so movement range costs and path costs can be read
    /// separately.
    /// </summary>
    public void ExpandNewNodeMovementRangeCost(GameLogic.Components.Pathfinding.IPathCostCalculation pathCostCalculation,
      float result)
    {
      mCurrentLink.MovementCostCalculations.Add(new PathfindingLog.PathfindingIteration.ExpandLink.PathCostResult()
      {
        Calculation = pathCostCalculation,
        Result = result
      });
    }

    public void ExpandDistanceNotReachable(IRuntimeGridLink link)
    {
      mCurrentLink.DistanceNotReachable = true;
    }

    /// <summary>
    /// Empties the shared static list for every instance, but leaves this instance's current log,
    /// iteration and link references as they are.
    /// </summary>
    public void Clear()
    {
      sLogs.Clear();
    }

    /// <summary>
    /// Plain data holders filled in by the logger. The fields are public and mutable, while the
    /// lists are readonly references created with each object.
    /// </summary>
    public class PathfindingLog
    {
      public IntVector2D End;
      public float MovementRange;
      public IntVector2D Start;
      public readonly List<PathfindingIteration> Iterations = new List<PathfindingIteration>();

      public PathfindingLog()
      {
      }

      public class PathfindingIteration
      {
        public bool CanExpand = true;
        public Node CurrentNode;
        public readonly List<ExpandLink> Links = new List<ExpandLink>();
        public readonly List<Node> OpenList = new List<Node>();

        public class ExpandLink
        {
          public bool AlreadyOnClosed;
          public bool CellValid;
          public ICellValidCondition CellValidation;
          public bool DistanceNotReachable;
          public IRuntimeGridLink Link;
          /// <summary>
          /// Nullable, because a link can be rejected before any node is produced for it.
          /// </summary>
          public Node? NewNode;
          public Node? NewParent;
          public bool NotWalkable;
          public readonly List<PathCostResult> MovementCostCalculations = new List<PathCostResult>();
          public readonly List<PathCostResult> PathCostCalculations = new List<PathCostResult>();

          public class PathCostResult
          {
            public GameLogic.Components.Pathfinding.IPathCostCalculation Calculation;
            public float Result;
          }
        }
      }
    }
  }
  /// <summary>
  /// Inclusive comparison: a distance equal to the range is reachable. With range 5, 5.0 passes and
  /// 5.1 does not.
  /// </summary>
  public class PathfindingUtilities : IPathfindingUtilities
  {
    public bool IsDistanceReachable(float distance, float movementRange)
    {
      return distance <= movementRange;
    }
  }

  /// <summary>
  /// Floors the distance first, so a fractional overshoot is forgiven. With range 5, 5.9 floors to
  /// 5 and passes, while 6.0 fails.
  /// </summary>
  public class AreaOfEffectUtilities : IPathfindingUtilities
  {
    public bool IsDistanceReachable(float distance, float movementRange)
    {
      return System.Math.Floor(distance) <= movementRange;
    }
  }

  /// <summary>
  /// Accumulates a readable trace in one builder and writes it to the default logger on Finish.
  /// </summary>
  public class TextPathfindingLogger : IPathfindingLogger
  {
    /// <summary>
    /// Text keeps accumulating across searches on the same instance; neither Finish nor Clear
    /// empties the builder.
    /// </summary>
    private readonly System.Text.StringBuilder mBuilder = new System.Text.StringBuilder();
    public void SearchPathStart(IntVector2D start, IntVector2D end, float movementRange)
    {
      mBuilder.AppendLine($"Starting pathfinding from {start} to {end} with range {movementRange}");
    }

    public void Finish()
    {
      global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Info(mBuilder.ToString());
    }

    public void NodeToExpand(ref Node node)
    {
      mBuilder.AppendLine($"Node to expand {node.Position} totalCost: {node.EstimatedTotalCost}");
    }

    public void CantExpand(ref Node node)
    {
      mBuilder.AppendLine($"Cant expand {node.Position}");
    }

    public void ExpandExamineLink(IRuntimeGridLink link)
    {
      mBuilder.AppendLine($"- Examining link {link.Direction}");
    }

    public void ExpandingNode(ref Node node)
    {
      mBuilder.AppendLine($"Expanding {node.Position}");
    }

    public void ExpandAlreayOnClosedlist(IRuntimeGridLink link)
    {
      mBuilder.AppendLine($"-- Already on closed list {link.Direction} targetCell: {link.Cell.Position}");
    }

    /// <summary>
    /// Only failures are written. The condition appears through its ToString, which for the
    /// condition classes shown is the default type name.
    /// </summary>
    public void ExpandCellValidation(IRuntimeGridLink link, ICellValidCondition cellOkayToMoveOnCondition, bool cellOkay)
    {
      if (!cellOkay)
      {
        mBuilder.AppendLine($"-- Can't walk on {link.Direction} to {link.Cell.Position} because {cellOkayToMoveOnCondition}");
      }
    }

    public void ExpandNotWalkable(IRuntimeGridLink link)
    {
      mBuilder.AppendLine($"-- Not waklable in direction {link.Direction} to {link.Cell.Position}");
    }

    public void ExpandNewNode(ref Node node)
    {
      mBuilder.AppendLine($"- New Node {node.Position} totalCost: {node.EstimatedTotalCost} pathCost: {node.PathWeight}");
    }

    public void ExpandNewNodePathCostCalculation(GameLogic.Components.Pathfinding.IPathCostCalculation costCalculation, float result)
    {
      mBuilder.AppendLine($"--- PathCost: {costCalculation.GetType().Name} cost: {result}");
    }

    public void ExpandReplacedNode(ref Node newNode, ref Node newParent)
    {
      mBuilder.AppendLine($"-- Replaced node {newNode.Position} because of lower cost {newNode.EstimatedTotalCost} from {newParent.Position}");
    }

    /// <summary>
    /// Lists nodes in the open list's own order, unlike the object logger, which sorts them by
    /// cost.
    /// </summary>
    public void CurrentOpenList(NodeList openList)
    {
      mBuilder.AppendLine("Open Nodes");
      foreach (Node node in openList.Values)
      {
        mBuilder.AppendLine($"- {node.Position} : {node.EstimatedTotalCost}");
      }
    }

    public void ExpandNewNodeMovementRangeCost(GameLogic.Components.Pathfinding.IPathCostCalculation pathCostCalculation, float result)
    {
      mBuilder.AppendLine($"-- MovementRangeCost: {pathCostCalculation.GetType().Name} cost: {result}");
    }

    public void ExpandDistanceNotReachable(IRuntimeGridLink link)
    {
      mBuilder.AppendLine("-- Distance not reachable");
    }

    public void Clear()
    {
    }
  }
}
