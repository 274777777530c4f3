/*
 * Wraps one runtime guard or patrol point for an AI agent, exposing its position and view data and
 * choosing which of its activity groups run next. The constructor stores the absolute view
 * deviation and builds the first selection through InitSelectedActivityRefs. Each
 * ActivitiesExecuted call runs the subclass hook and then advances the selection. Subclasses own
 * the executed count, the cursor into the index list and the index list itself, so the selection
 * state lives wherever they keep those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA {
  public abstract class AGuardAndPatrolPoint<T> where T : IRuntimeGuardAndPatrolPoint
  {
    protected readonly IRandomNumberGenerator mRandomNumberGenerator;
    protected readonly T mRuntimeGuardAndPatrolPoint;
    protected readonly AIAgentContext mAIAgentContext;
    /// <summary>
    /// Rebuilt in place rather than replaced, so the list handed out by SelectedActivityGroups
    /// reflects every later selection.
    /// </summary>
    protected readonly List<TriggerActivityGroupDefinition> mSelectedActivityGroups = new List<TriggerActivityGroupDefinition>();

    public T GuardAndPatrolPoint => mRuntimeGuardAndPatrolPoint;
    /// <summary>
    /// The next point is cast to T, so a next point of another implementation makes this throw.
    /// </summary>
    public T NextGuardAndPatrolPoint => (T)mRuntimeGuardAndPatrolPoint.NextGuardAndPatrolPoint;

    public string ID => mRuntimeGuardAndPatrolPoint.ID;
    public IntVector2D Position => mRuntimeGuardAndPatrolPoint.Position;
    public IntVector2D ViewDirection => mRuntimeGuardAndPatrolPoint.ViewDirection;
    public Vector2D NormalizedViewDirection => mRuntimeGuardAndPatrolPoint.NormalizedViewDirection;
    public float MaximumDistance => mRuntimeGuardAndPatrolPoint.MaximumDistance;
    public float MaximumViewDirectionDeviation { get; }

    public List<TriggerActivityGroupDefinition> SelectedActivityGroups => mSelectedActivityGroups;

    protected abstract int mActivityExecutionCount { get; set; }
    protected abstract int mActivityIndexListIndex { get; set; }
    protected abstract List<int> ActivityGroupIndices { get; }
    /// <summary>
    /// Clamped at zero: with ExecutionCount 3 and 5 executions recorded this gives 0 rather than
    /// -2, which is what Finished tests.
    /// </summary>
    public int ActivitiesLeftToExecute => Math.Max(0, mRuntimeGuardAndPatrolPoint.ExecutionCount - mActivityExecutionCount);

    public AGuardAndPatrolPoint(T runtimeGuardPoint, AIAgentContext aiAgentContext, IRandomNumberGenerator randomNumberGenerator) {
      mAIAgentContext = aiAgentContext;
      mRandomNumberGenerator = randomNumberGenerator;
      mRuntimeGuardAndPatrolPoint = runtimeGuardPoint;
      // Stored as an absolute value, so a deviation configured as -30 behaves like 30.
      MaximumViewDirectionDeviation = Math.Abs(runtimeGuardPoint.MaximumViewDirectionDeviation);
      InitSelectedActivityRefs();
    }

    public bool Finished() => ActivitiesLeftToExecute == 0;

    protected void InitSelectedActivityRefs() {
      var cIdx = 0;
      var allActivityGroups = mRuntimeGuardAndPatrolPoint.Activities;

      // An empty index list is filled with 0..n-1 (three groups give 0, 1, 2) and the cursor is
      // reset; a list the subclass already holds is kept, cursor included.
      if (ActivityGroupIndices.IsEmpty()) {
        ActivityGroupIndices.AddRange(allActivityGroups.Select(a => cIdx++));
        mActivityIndexListIndex = 0;
      }

      mSelectedActivityGroups.Clear();
      switch (mRuntimeGuardAndPatrolPoint.ExecutionMode) {
        // SingleOrdered starts from the first group here whatever the cursor holds; SingleRandom
        // shuffles and takes the group at the first shuffled index.
        case GuardAndPatrolPointActivityExecutionMode.SingleOrdered:
          if (allActivityGroups.Any()) {
            mSelectedActivityGroups.Add(allActivityGroups.First());
          }
          break;
        case GuardAndPatrolPointActivityExecutionMode.SingleRandom:
          mRandomNumberGenerator.RandomizeList(ActivityGroupIndices);
          if (allActivityGroups.Any()) {
            mSelectedActivityGroups.Add(allActivityGroups[ActivityGroupIndices.First()]);
          }
          break;
        // AllRandom selects every group in shuffled order, AllOrdered every group in stored order.
        case GuardAndPatrolPointActivityExecutionMode.AllRandom:
          mRandomNumberGenerator.RandomizeList(ActivityGroupIndices);
          ActivityGroupIndices.Apply(idx => mSelectedActivityGroups.Add(allActivityGroups[idx]));
          break;
        case GuardAndPatrolPointActivityExecutionMode.AllOrdered:
          mSelectedActivityGroups.AddRange(allActivityGroups);
          break;
      }
    }

    public void ActivitiesExecuted() {
      OnActivitiesExectued();
      UpdateSelectedActivityRefs();
    }

    protected void UpdateSelectedActivityRefs() {
      var allActivityGroups = mRuntimeGuardAndPatrolPoint.Activities;

      // With no activity groups the current selection is left unchanged.
      if (allActivityGroups.IsEmpty()) {
        return;
      }

      switch (mRuntimeGuardAndPatrolPoint.ExecutionMode) {
        case GuardAndPatrolPointActivityExecutionMode.SingleOrdered:
          // The cursor wraps: with three indices, 2 steps to 0; the count check keeps the modulo
          // from dividing by zero.
          if (ActivityGroupIndices.Count > 0) {
            mActivityIndexListIndex = (mActivityIndexListIndex + 1) % ActivityGroupIndices.Count;
          }
          mSelectedActivityGroups.Clear();
          mSelectedActivityGroups.Add(allActivityGroups[ActivityGroupIndices[mActivityIndexListIndex]]);
          break;
        case GuardAndPatrolPointActivityExecutionMode.SingleRandom:
          // SingleRandom reshuffles only when the cursor sits at or past the end of the index
          // list, then steps like SingleOrdered through the shuffled order.
          if (mActivityIndexListIndex >= ActivityGroupIndices.Count) {
            mRandomNumberGenerator.RandomizeList(ActivityGroupIndices);
          }
          goto case GuardAndPatrolPointActivityExecutionMode.SingleOrdered;
        case GuardAndPatrolPointActivityExecutionMode.AllRandom:
          // AllRandom reshuffles and reselects every group on each call; AllOrdered has no case
          // here, so its ordered selection stays as first built.
          mSelectedActivityGroups.Clear();
          mRandomNumberGenerator.RandomizeList(ActivityGroupIndices);
          ActivityGroupIndices.Apply(idx => mSelectedActivityGroups.Add(allActivityGroups[idx]));
          break;
      }
    }

    protected abstract void OnActivitiesExectued();
  }
}
