using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Core.Compatibility.Math;
using System;

namespace RENSAREN.Client.Visualization.Picker {
    // Class that uses the two OutlineVisualizer to visualize the walking and running moveRange.
    public class MovementRangeOutlineVisualizationPart : IMovementRangeVisualizationPart {
        private readonly IOutlineVisualizer mSprintRangeOutlineVisualizer;
        private readonly IOutlineVisualizer mWalkRangeOutlineVisualizer;

        public MovementRangeOutlineVisualizationPart(IOutlineVisualizer walkRangeOutlineVisualizer, IOutlineVisualizer sprintRangeOutlineVisualizer) {
            mWalkRangeOutlineVisualizer = walkRangeOutlineVisualizer;
            mSprintRangeOutlineVisualizer = sprintRangeOutlineVisualizer;
        }

        public void Dispose() {
            mWalkRangeOutlineVisualizer.Dispose();
            mSprintRangeOutlineVisualizer.Dispose();
        }

        /*
         * visualizationParameters Containing the calculated walkRange and sprintRange for the current selected agent and actual active agent position
         * movementRangeFlags      Flags whether to show WalkRange(MinimumRange) and/or SprintRange(MaximumRange)
         */
        public void Visualize(MovementRangeVisualizationParameters visualizationParameters, MovementRangeFlags movementRangeFlags) {
            // Sprint runs before walk. VisualizeMovementRange compares the two ranges again, after
            // the sprint set has already been reduced.
            VisualizeSprintRange(visualizationParameters.ReachableRanges, movementRangeFlags, mSprintRangeOutlineVisualizer);
            VisualizeMovementRange(visualizationParameters.ReachableRanges, movementRangeFlags, mWalkRangeOutlineVisualizer);
        }

        public void Clear() {
            mWalkRangeOutlineVisualizer.Clear();
            mSprintRangeOutlineVisualizer.Clear();
        }

        /// <summary>
        /// Shows only the cells reachable by sprinting but not by walking, so the two outlines do
        /// not overlap. Skipped when both ranges are the same, because the walk outline then stands
        /// for both.
        /// </summary>
        private static void VisualizeSprintRange(ReachableRanges reachableRanges, MovementRangeFlags movementRangeFlags, IOutlineVisualizer outlineVisualizer) {
            if (movementRangeFlags.ShowMaximumRange == false || WalkRangeEqualsSprintRange(reachableRanges)) {
                return;
            }

            ICellPositionSet sprintRange = reachableRanges.SprintRange;
            // ExceptWith changes the SprintRange set held by reachableRanges itself. Any later
            // reader of SprintRange sees only the difference, and the equality check in
            // WalkRangeEqualsSprintRange runs on the changed set.
            sprintRange.ReachableCells.ExceptWith(reachableRanges.WalkRange.ReachableCells);

            outlineVisualizer.Visualize(sprintRange);
        }

        private static void VisualizeMovementRange(ReachableRanges reachableRanges, MovementRangeFlags movementRangeFlags, IOutlineVisualizer outlineVisualizer) {
            // Either MinimumRange or MaximumRange is shown and if only MaximumRange is shown it should
            // only be shown if the Range of WalkRange and SprintRange are the same
            if (movementRangeFlags.ShowMinimumRange || (movementRangeFlags.ShowMaximumRange && WalkRangeEqualsSprintRange(reachableRanges))) {
                outlineVisualizer.Visualize(reachableRanges.WalkRange);
            }
        }

        /// <summary>
        /// Uses ReachableRanges' own == operator, which may be reference equality if that type does
        /// not overload it.
        /// </summary>
        private static bool WalkRangeEqualsSprintRange(ReachableRanges reachableRanges) {
            return reachableRanges.WalkRange == reachableRanges.SprintRange;
        }
    }

    // Data class containing the calculated walkRange and sprintRange for a specific agent and position
    public class MovementRangeVisualizationParameters {
        /// <summary>
        /// The setters are private, so the values can only be set through the constructor.
        /// </summary>
        public ReachableRanges ReachableRanges { get; private set; }
        public IntVector2D ActiveAgentPosition { get; private set; }

        public MovementRangeVisualizationParameters(ReachableRanges reachableRanges, IntVector2D activeAgentPosition) {
            ActiveAgentPosition = activeAgentPosition;
            ReachableRanges = reachableRanges;
        }
    }
}
