/*
 * Runs a best-first search, in the style of A*, over planner actions supplied by an
 * IActionPlannerUtilities. Solve starts from a zero-cost NullAction holding the base state and
 * repeatedly takes the open link with the lowest F. It checks that link with IsSolutionFound, and
 * otherwise expands it through GetActions, scoring each child with accumulated cost G plus
 * Heuristic H. Links keep parent pointers, so a plan is rebuilt by walking back to the root, with
 * the last-chosen action first. Every step is reported to the debug statistics listener. The
 * utilities set the iteration and path-length limits, and when asked, a partial plan is built from
 * the best closed link.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
    
    public class ActionPlanner : IActionPlanner {
        public ActionPlanner() {}

        /// <summary>
        /// When no solution is found and returnPartial is false, the returned solution stays as
        /// newly constructed, and only the final path length is reported.
        /// </summary>
        public AIActionPlannerSolution Solve(IActionPlannerUtilities actionPlannerUtilities, IActionPlannerState baseState, IActionPlannerDebugStatisticsListener debugStatisticsListener, bool returnPartial = false) {
            var maxIterations = actionPlannerUtilities.MaxIterations;
            var maxPathLength = actionPlannerUtilities.MaxPathLength;
            
            var loopCount = 0;
            
            var solution = new AIActionPlannerSolution();
            
            // The root link gets the base state and a cost of zero, and its F, G and H stay at
            // their default 0.
            var nullAction = new NullAction(baseState);
            var nullLink = new LinkedAction(nullAction);

            var closedList = new List<LinkedAction>();
            var openList = new List<LinkedAction>() { nullLink};

            while (openList.Any()) {
                // Sorts ascending by F on every pass; List.Sort is unstable, so there is no fixed
                // order among links with equal F.
                openList.Sort(LinkSort);

                var currentLink = openList.First();
                openList.Remove(currentLink);
                
                NodeExpanded(debugStatisticsListener, currentLink);

                loopCount++;
                // The check comes after the link is popped and reported as expanded, so the link
                // that reaches the limit is neither tested nor closed; with maxIterations 3, the
                // third popped link stops the search.
                if (loopCount >= maxIterations) {
                    Logger.Debug.Warning(string.Format("ActionPlanner.Solve(): Solver reached maximum of {0} and stopped. This may indicate unsatisfiable conditions.\nTarget State: {1}", maxIterations, baseState));
                    break;
                }

                // The count includes the NullAction root, so a link one action below the root has
                // length 2.
                var currentLinkPathLength = currentLink.GetPathLength();
                if(currentLinkPathLength <= maxPathLength) {
                    if (actionPlannerUtilities.IsSolutionFound(currentLink.State)) {
                        var plan = new List<IActionPlannerAction>(currentLinkPathLength);
                        // Stops at the root, so the NullAction is left out of the plan and the
                        // found link's own action comes first.
                        for (var current = currentLink; current != null && current != nullLink; current = current.Parent)
                            plan.Add(current.Action);

                        // The solution is passed by ref, so the utilities fill in or replace it;
                        // the loop then ends on the first solution found.
                        actionPlannerUtilities.ProcessSolution(true, plan, ref solution);
                        
                        break;
                    }

                    // Setting Parent links each child to the current link, which both
                    // GetPathLength and the plan walk depend on.
                    foreach(var childLink in actionPlannerUtilities.GetActions(currentLink.State).ConvertAll(a => new LinkedAction(a) { Parent = currentLink })) {
                        // Example: parent G 3, action cost 2 and heuristic 4 give G 5 and F 9.
                        childLink.G = currentLink.G + childLink.GetCost();
                        childLink.H = actionPlannerUtilities.Heuristic(childLink.Action);
                        childLink.F = childLink.G + childLink.H;                

                        // Only the first equivalent open link is compared, and the child is
                        // dropped only if that link's F is strictly lower; equal F keeps both, and
                        // worse existing links are not removed.
                        var openSimilar = openList.FirstOrDefault(a => actionPlannerUtilities.AreStatesEquivalent(a.State, childLink.State));
                        if(openSimilar != null && openSimilar.F < childLink.F) {
                            NodeRejected(debugStatisticsListener, childLink);
                            continue;
                        }
                        
                        var closedSimilar = closedList.FirstOrDefault(a => actionPlannerUtilities.AreStatesEquivalent(a.State, childLink.State));
                        if(closedSimilar != null && closedSimilar.F < childLink.F) {
                            NodeRejected(debugStatisticsListener, childLink);
                            continue;
                        }
                        
                        openList.Add(childLink);
                        NodeAdded(debugStatisticsListener, childLink);
                    }
                } else {
                    // Over-long links are not tested or expanded, but they still reach the closed
                    // list below, so they can be chosen as the partial result.
                    PathLengthExeeded(debugStatisticsListener);

                    if (AISystem.InfoLogging) {
                        // GetPlan includes the NullAction root, unlike the walk used for a real
                        // solution.
                        var plan = currentLink.GetPlan();
                        var planStr = string.Join("\n\t", plan.Select(e => e.ToString()).ToArray());
                        Logger.Debug.Error(string.Format("ActionPlanner.Solve(): Path length [{0}] exceeded MAX_PATH_LENGTH [{1}]!\nTarget State: {2}\nPlan:\n\t{3}", currentLinkPathLength, maxPathLength, baseState, planStr));
                    }
                }

                // Every popped link that gets past the iteration check is closed here, whether it
                // was expanded or skipped.
                closedList.Add(currentLink);
                NodeClosed(debugStatisticsListener, currentLink);
            }

            // The partial plan comes from the lowest-F closed link and goes through
            // ProcessSolution the same way as a full plan; the listener is then told the path is
            // partial.
            if (!solution.Success & returnPartial) {
                closedList.Sort(LinkSort);

                var partialLink = closedList.First();

                List<IActionPlannerAction> plan = new List<IActionPlannerAction>(maxPathLength);
                for (var current = partialLink; current != null && current != nullLink; current = current.Parent)
                    plan.Add(current.Action);

                actionPlannerUtilities.ProcessSolution(true, plan, ref solution);
                
                PartialPath(debugStatisticsListener);
            }
            
            // ActionCount is read from the solution as ProcessSolution left it.
            FinalPathLength(debugStatisticsListener, solution.ActionCount);
            
            return solution;
        }
        
        private void NodeRejected(IActionPlannerDebugStatisticsListener debugStatisticsListener, LinkedAction rejected) {
            debugStatisticsListener.NodeRejected(rejected);
        }
        
        private void PartialPath(IActionPlannerDebugStatisticsListener debugStatisticsListener) {
            debugStatisticsListener.SetPathPartial();
        }
        
        private void FinalPathLength(IActionPlannerDebugStatisticsListener debugStatisticsListener, int actionCount) {
            debugStatisticsListener.SetFinalPathLength(actionCount);
        }

        private void PathLengthExeeded(IActionPlannerDebugStatisticsListener debugStatisticsListener) {
            debugStatisticsListener.PathLimitExceeded();
        }

        private void NodeClosed(IActionPlannerDebugStatisticsListener debugStatisticsListener, LinkedAction closed) {
            debugStatisticsListener.NodeClosed(closed);
        }

        private void NodeExpanded(IActionPlannerDebugStatisticsListener debugStatisticsListener, LinkedAction expanded) {
            debugStatisticsListener.NodeExpanded(expanded);
        }

        private void NodeAdded(IActionPlannerDebugStatisticsListener debugStatisticsListener, LinkedAction added) {
            debugStatisticsListener.NodeAdded(added);
        }

        /// <summary>
        /// Orders links ascending by F, so the cheapest estimate comes first.
        /// </summary>
        private static int LinkSort(LinkedAction x, LinkedAction y) {
            if (x.F == y.F)
                return 0;
            if (x.F > y.F)
                return 1;
            return -1;
        }

        /// <summary>
        /// A search node that wraps one action; its state is the action's state, and its scores and
        /// parent are set by Solve.
        /// </summary>
        public class LinkedAction {
            private readonly IActionPlannerAction mAction;
            
            /// <summary>
            /// G is the cost accumulated from the root, H the heuristic for this action, and F = G
            /// + H.
            /// </summary>
            public int F, G, H; 
            public IActionPlannerState State { get { return mAction.State; } }
            public IActionPlannerAction Action { get { return mAction; } }
            public LinkedAction Parent { get; set; }

            public LinkedAction(IActionPlannerAction action) {
                mAction = action;
            }

            /// <summary>
            /// Counts recursively, so the count covers this link and all its ancestors, including
            /// the root.
            /// </summary>
            public int GetPathLength() {
                return 1 + (Parent != null ? Parent.GetPathLength() : 0);
            }

            public int GetCost() {
                return mAction.GetCost();
            }

            /// <summary>
            /// Collects this action first, then each ancestor's action up to and including the
            /// root.
            /// </summary>
            public List<IActionPlannerAction> GetPlan() {
                List<IActionPlannerAction> actionList = new List<IActionPlannerAction>();
                actionList.Add(mAction);

                var currentAction = Parent;
                while (currentAction != null) {
                    actionList.Add(currentAction.Action);
                    currentAction = currentAction.Parent;
                }

                return actionList;
            }

            public override string ToString() {
                return string.Format("({0})", mAction.ToString());
            }
        }

        /// <summary>
        /// The root action: it carries the base state and costs nothing, so children start from G
        /// 0.
        /// </summary>
        private class NullAction : IActionPlannerAction {
            private IActionPlannerState mTargetState;

            public NullAction(IActionPlannerState targetState) {
                mTargetState = targetState;
            }

            public IActionPlannerState State { get { return mTargetState; } }
            
            public int Index { get; set; }

            public int GetCost() {
                return 0;
            }

            public override string ToString() {
                return string.Format("{0}", "NullAction");
            }
        }
    }
}
