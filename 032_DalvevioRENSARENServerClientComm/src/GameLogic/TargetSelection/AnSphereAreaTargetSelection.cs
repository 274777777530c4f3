/*
 * Base for area target selections that collect the grid cells within Radius of a position and add
 * the entities on those cells as targets. CalculateArea asks the gameworld's area calculator for
 * the sphere around the position from PositionProvider and optionally removes the source's own
 * cell. It also records the radius and a full-circle cone angle on the context. ApplyTo stores the
 * cells as the context's target area, then filters the entities on each cell through the ignore
 * flag, TargetSelectionCondition and IsAffected before adding them. Derived types supply the
 * relationship condition and may replace the position provider.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    /// <summary>
    /// Selects targets in a sphere shape. The size is given by the <see cref="Radius"/> property.
    /// </summary>
    public abstract class AnSphereAreaTargetSelection : AnAreaTargetSelection
    {

        /// <summary>
        /// The radius of the sphere.
        /// </summary>
        public float Radius { set; get; }

        /// <summary>
        /// Whether the skill applies on the agent.
        /// </summary>
        /// <value>True, if the skill applies on the agent, otherwise false.</value>
        public bool AffectsSource { set; get; }

        /// <summary>
        /// The source of the position.
        /// </summary>
        public virtual ACalculationExpression<Vector3D, ICalculationParameters> PositionProvider { set; get; } = new TargetPosition3DExpression();

        /// <summary>
        /// The source is included by default; the relationship condition is passed through to the
        /// base.
        /// </summary>
        protected AnSphereAreaTargetSelection(ATargetRelationshipCondition allianceCondition) : base(allianceCondition)
        {
            this.AffectsSource = true;
        }

        protected override IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext)
        {
            IAreaCalculator areaCalculator = activityContext.GameworldInstance.AreaCalculator;
            IRuntimeGrid gridItemsSystem = activityContext.GameworldInstance.RuntimeGrid;
            // The sphere's centre is the provider's evaluated position, by default the target
            // position.
            Vector3D position = this.PositionProvider.Evaluate(activityContext);
            IEnumerable<IntVector2D> targetArea =
                areaCalculator.CalculateSphereArea(position, Radius, gridItemsSystem);

            // Removal works on a list copy because the calculator returns only an enumerable.
            // List.Remove drops just the first cell equal to the source's grid position, and a
            // source outside the area leaves the list unchanged.
            if (!AffectsSource)
            {
                var areaWithoutSource = new List<IntVector2D>(targetArea);
                areaWithoutSource.Remove(activityContext.Source.GetAgentGridPosition());
                targetArea = areaWithoutSource;
            }
            activityContext.TargetAreaDiameter = this.Radius;
            // A sphere has no direction, so the cone angle is set to a full 360 degrees.
            activityContext.TargetConeAngle = 360f;

            return targetArea;
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            bool clearExistingTargets = ClearExistingTargets;

            // Without clearing, targets from earlier selections stay in place and new ones are
            // added alongside them.
            if (clearExistingTargets)
            {
                activityContext.TargetWorkspaces.Clear();
            }

            IRuntimeGrid gridItemsSystem = activityContext.GameworldInstance.RuntimeGrid;
            // Materialised into an array once, so the area is computed a single time, and the loop
            // and later readers see the same cells.
            activityContext.TargetArea = this.CalculateArea(activityContext).ToArray();

            foreach (IntVector2D position in activityContext.TargetArea)
            {
                // An entity counts for a cell when it occupies that cell or carries an
                // InteractiveObjectStateComponent.
                foreach (Entity otherEntity in gridItemsSystem.GetEntitiesFromPosition(position).Where(e => e.HasOccupationAt(position) || e.HasComponent<InteractiveObjectStateComponent>()))
                {
                    if (otherEntity != null && otherEntity.HasComponent<IPositionComponent>())
                    {
                        // Entities without GameplayPropertiesComponent are treated as not ignored in
                        // target selection.
                        GameplayPropertiesComponent gameplayPropertyComponent;
                        if (activityContext.EntitySystem.TryGetComponent(otherEntity, out gameplayPropertyComponent)
                            && gameplayPropertyComponent.IgnoredInTargetSelection)
                        {
                            continue;
                        }
                        if (this.TargetSelectionCondition == null ||
                            this.TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(otherEntity,
                                activityContext)))
                        {
                            // IsAffected is the last filter, applied after the ignore flag and the
                            // selection condition.
                            if (this.IsAffected(otherEntity, activityContext))
                            {
                                activityContext.AddTarget(otherEntity);
                            }
                        }
                    }
                }
            }
        }
    }
}
