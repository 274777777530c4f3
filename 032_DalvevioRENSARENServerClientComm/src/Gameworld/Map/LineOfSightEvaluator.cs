/*
 * Decides whether one grid position can see another and wraps the answer in an ILineOfSightResult.
 * Every public entry point funnels into EvaluateInternal, which stores the view range on the
 * shared Bresenham tracer, rejects targets beyond that range, and then calls EvaluateWithResult.
 * That method handles invalid and same-cell cases, tries the direct line through the cone check
 * and the tracer, and, if asked, retries from each side-step position until one result is
 * satisfied. Subclasses change the outcome through the virtual CreateResult factory and the
 * EvaluateVector trace.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class LineOfSightEvaluator : ILineOfSightEvaluator
    {
        #region private Fields

        /// <summary>
        /// Stateful: EvaluateInternal writes the sight range into it before every trace, so each
        /// trace uses the range of the call that set it last.
        /// </summary>
        private readonly IBresenham mBresenham;
        private readonly IConeEvaluator mConeEvaluator;
        /// <summary>
        /// Protected so the height-aware subclass can hand the grid to the results it creates.
        /// </summary>
        protected readonly IRuntimeGrid mGrid;
        private readonly ISideStepEvaluator mSideStepEvaluator;

        #endregion


        public LineOfSightEvaluator(IBresenham bresenham, ISideStepEvaluator sideStepEvaluator, IRuntimeGrid grid,
                                    IConeEvaluator coneEvaluator)
        {
            mGrid = grid;
            mBresenham = bresenham;
            mSideStepEvaluator = sideStepEvaluator;
            mConeEvaluator = coneEvaluator;
        }

        #region public Methods

        /// <summary>
        /// Boolean shortcut with no view cone and no side steps. The angle of 0 makes the cone test
        /// skip entirely, so the IntVector2D.One direction never affects the answer.
        /// </summary>
        public bool Evaluate(LosEntity startEntity, LosEntity endEntity, int viewRange = int.MaxValue)
        {
            return EvaluateInternal(startEntity, endEntity, IntVector2D.One, viewRange, 0, 0, false).IsSatisfied;
        }

        /// <summary>
        /// Same as the boolean overload but with a real view direction and cone. The cone is only
        /// applied when angle is above 0.
        /// </summary>
        public ILineOfSightResult Evaluate(LosEntity startEntity, LosEntity endEntity, IntVector2D viewDirection,
                                                 int viewRange, int angle = 0)
        {
            return EvaluateInternal(startEntity, endEntity, viewDirection, viewRange, angle, 0, false);
        }

        public ILineOfSightResult EvaluateWithSideStepping(LosEntity startEntity, LosEntity endEntity,
                                                           IntVector2D viewDirection, int viewRange, int angle = 0, int sideStepAngle = 0)
        {
            // Only this entry point checks that both positions lie on the grid; the other two
            // overloads skip that check.
            if (!mGrid.IsPositionOnGrid(startEntity.Position) || !mGrid.IsPositionOnGrid(endEntity.Position))
            {
                return LineOfSightResult.Invalid;
            }
            return EvaluateInternal(startEntity, endEntity, viewDirection, viewRange, angle, sideStepAngle, true);
        }

        public EntitySightParameters GetParameters(Entity entity)
        {
            return new EntitySightParameters(entity);
        }

        /// <summary>
        /// Returns true when no cone evaluator was supplied, so a null evaluator means an unlimited
        /// field of view.
        /// </summary>
        public bool IsInViewAngle(IntVector2D start, IntVector2D end, IntVector2D viewDirection, int coneAngle)
        {
            return mConeEvaluator == null || mConeEvaluator.IsInsideOfCone(start, viewDirection, coneAngle, end);
        }

        public IRuntimeGrid GetGrid()
        {
            return mGrid;
        }



        #endregion



        #region private Methods

        /// <summary>
        /// Range is checked once, against the original start position. Side-step positions tried
        /// later are not range-checked again.
        /// </summary>
        private ILineOfSightResult EvaluateInternal(LosEntity startEntity, LosEntity endEntity,
                                                          IntVector2D viewDirection, int viewRange, int angle,
                                                          int sideStepAngle, bool doSideStep)
        {
            // Must run before any trace, because the tracer keeps this range for the following
            // Resolve calls.
            mBresenham.SetMaxSightRange(viewRange);

            // Example: with viewRange 5, a custom distance of 6 returns the shared OutOfRange
            // result, whose null links make IsSatisfied false.
            if(startEntity.Position.CalculateCustomDistance(endEntity.Position) > viewRange)
                return LineOfSightResult.OutOfRange;

            return EvaluateWithResult(startEntity, endEntity, viewDirection, angle, sideStepAngle, doSideStep);
        }

        /// <summary>
        /// Factory hook that the height-aware subclass overrides to return LineOfSightResultHeight.
        /// The same-cell and Invalid/OutOfRange paths bypass it.
        /// </summary>
        public virtual ILineOfSightResult CreateResult(LosEntity start, LosEntity end, List<IRuntimeGridLink> links,
            SideStepResult sideStep)
        {
            return new LineOfSightResult(start, end, links, sideStep);
        }

        private ILineOfSightResult CreateResult(LosEntity start, LosEntity end, IntVector2D viewDirection,
            int coneAngle, SideStepResult sideStep)
        {
            // The cone test runs before any tracing, so a target outside the cone never costs a
            // Bresenham pass.
            if (coneAngle > 0 && !IsInViewAngle(start.Position, end.Position, viewDirection, coneAngle))
            {
                return LineOfSightResult.Invalid;
            }
            
            return CreateResult(start, end, EvaluateVector(start.Position, end.Position), sideStep);
        }

        /// <summary>
        /// Order of work: repair invalid positions, resolve same-cell cases locally, try the direct
        /// line, then try side steps.
        /// </summary>
        private ILineOfSightResult EvaluateWithResult(LosEntity startEntity, LosEntity endEntity,
            IntVector2D viewDirection, int coneAngle, int sideStepConeAngle, bool doSideSteps)
        {
            // An invalid start is logged and moved onto the end position, which turns the call
            // into a same-cell check instead of tracing from an invalid point.
            if (startEntity.Position == IntVector2D.InvalidVector)
            {
                Debug.LogError("StartEntity in LineOfSightEvaluator was invalid");
                startEntity.Position = endEntity.Position;
            }

            // Mirrors the start repair. This runs after it, so an end position only gets here if
            // the start was valid or already copied from the end.
            if (endEntity.Position == IntVector2D.InvalidVector)
            {
                Debug.LogError("EndEntity in LineOfSightEvaluator was invalid");
                endEntity.Position = startEntity.Position;
            }
            // With both entities in one cell there is nothing to trace. Only the cell's own height
            // data can block, and no cone test is applied.
            if (startEntity.Position == endEntity.Position)
            {
                // The cell's ground height is added to each entity height, so the lookups are in
                // the same absolute height as the cell data.
                var targetHeight = (mGrid[startEntity.Position].Height);

                HeightDataEntry<CellLoSBlockingType> startLower, startUpper;
                // Math.Max lifts a zero-height entity just above the floor. Example: height 0 on
                // ground 2 looks up 2.1, not 2.0.
                mGrid[startEntity.Position].GameGridCell.LineOfSightHeightData.GetBounds(
                    System.Math.Max(0.1f, startEntity.Height.Height) + targetHeight, out startLower, out startUpper);
                HeightDataEntry<CellLoSBlockingType> endLower, endUpper;
                mGrid[startEntity.Position].GameGridCell.LineOfSightHeightData.GetBounds(
                    System.Math.Max(0.1f, endEntity.Height.Height) + targetHeight, out endLower, out endUpper);
                
                // Reference equality of both bound entries means the two heights fall into the
                // same band of the cell's height data. An empty link list then gives a satisfied
                // result.
                if(ReferenceEquals(startLower, endLower) && ReferenceEquals(startUpper, endUpper))
                    return new LineOfSightResult(startEntity, endEntity, new List<IRuntimeGridLink>(), null);
                
                // Null links make this result unsatisfied.
                return new LineOfSightResult(startEntity, endEntity, null, null);
            }

            // No side step is attached here, so the direct result reports IsSideStep as false.
            ILineOfSightResult result = CreateResult(startEntity, endEntity, viewDirection, coneAngle, null);

            if (result.IsSatisfied)
            {
                return result;
            }

            // Candidates are tried in the order the side-step evaluator yields them, and the first
            // satisfied one wins.
            if (doSideSteps && mSideStepEvaluator != null)
            {
                foreach (var sideStep in mSideStepEvaluator.GetSideSteps(startEntity.Position, endEntity.Position, startEntity.SideSteppingComponent))
                {
                    // The side-step viewer keeps the original height and side-stepping component
                    // but moves to the side-step cell.
                    var sideEntity = new LosEntity(sideStep.Position, startEntity.Height, startEntity.SideSteppingComponent);
                    // Side steps use their own view direction and the separate sideStepConeAngle,
                    // not the main cone.
                    var stepResult = CreateResult(sideEntity, endEntity, sideStep.ViewDirection, sideStepConeAngle, sideStep);
                    if (stepResult.IsSatisfied)
                    {
                        return stepResult;
                    }
                }
            }

            // When every side step fails, the caller gets the failed direct result and no
            // side-step data.
            return result;
        }


        /// <summary>
        /// Virtual so subclasses can replace how the grid links between the two positions are
        /// found; by default the Bresenham tracer supplies them.
        /// </summary>
        protected virtual List<IRuntimeGridLink> EvaluateVector(IntVector2D startPosition,
            IntVector2D endPosition)
        {
            return mBresenham.Resolve(startPosition, endPosition);
        }

        #endregion
    }
}
