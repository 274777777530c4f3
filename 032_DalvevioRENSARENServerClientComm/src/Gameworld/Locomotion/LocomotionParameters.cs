/*
 * Holds one set of movement settings and builds from them the per-entity inputs that pathfinding
 * needs. The scalar properties cover cost multipliers, stance, noise and range adjustments. The
 * methods assemble link conditions, path cost calculations and a cell filter from whatever
 * components the entity carries. Action-cost evaluation is handed to the entity's own evaluator.
 * Every list-returning method builds a new list on each call, so callers may change a result
 * without affecting later calls.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
    using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

    using global::RENSAREN.Core.Compatibility.Math;

    public class LocomotionParameters : ILocomotionParameters
    {
        #region Public Properties

        /// <summary>
        /// Defaults to 1, so action costs equal raw path costs. ActionPointEvaluator multiplies
        /// costs by this value and divides range by it, so 0 makes the range conversion yield
        /// infinity.
        /// </summary>
        public float ActionPointsMultiplier { get; set; } = 1;

        public bool CanBeConcealed { get; set; } = true;

        /// <summary>
        /// Starts as an empty dictionary, so lookups need no null check unless a caller assigns
        /// null.
        /// </summary>
        public Dictionary<HeightConquerType, float> JumpDownLookUpTable { get; set; } =
            new Dictionary<HeightConquerType, float>();

        /// <summary>
        /// Multiplier for the movement range (used for enemies that can walk further)
        /// </summary>
        public float EffectiveMovementRangeMultiplier { get; set; } = 1;

        #endregion

        [UsedImplicitly]
        public LocomotionParameters()
        {
        }

        #region Public Methods and Operators

        /// <summary>
        /// Gets all conditions that need to be fulfilled to use a specific link between tiles.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>A list of <see cref="ILinkValidCondition"/></returns>
        public List<ILinkValidCondition> GetLinkValidConditions(Entity entity)
        {
            var conditions = new List<ILinkValidCondition>();
            // Produces one condition per ILinkValidConditionComponent on the entity; an entity
            // with none gets an empty list.
            foreach (var componentCondition in entity.GetComponents<ILinkValidConditionComponent>())
            {
                conditions.Add(componentCondition.CreateCondition(entity));
            }

            return conditions;
        }
        #endregion

        public int Id { get; set; }

        public int NoiseActivity { get; set; }

        public string PathHighlighterMaterialResourcePath { get; set; }

        public Stance DesiredStance { get; set; }

        public int AnimatorSpeedParameterValue { get; set; }

        public bool MoveWithoutWeapon { get; set; }

        public bool UseFixedMovementRange { get; set; }

        public float FixedMovementRange { get; set; }

        public float EffectiveMovementRangeAddition { get; set; }

        public float ReducedSkillRange { get; set; }

        public int JumpDownActivity { get; set; }

        /// <summary>
        /// Returns cost calculations that should be evaluated with path costs calculated with this locomotion parameters
        /// </summary>
        /// <returns></returns>
        public List<IPathCostCalculation> GetPathCostCalculations(Entity entity, IGameworldInstance gameworldInstance)
        {
            // The cell information is computed once and the same object goes to every factory in
            // the loop.
            var additionalCellInformation = PathFindingUtilities.GetAdditionalCellInformation(entity, gameworldInstance);
            var pathCostCalculations = new List<IPathCostCalculation>();
            foreach (
                IPathCostCalculationFactory pathCostCalculationFactory in
                    entity.GetComponents<IPathCostCalculationFactory>())
            {
                // Each IPathCostCalculationFactory component adds exactly one calculation. It also
                // receives the gameworld's cover and concealment systems.
                pathCostCalculations.Add(
                    pathCostCalculationFactory.Create(
                        additionalCellInformation,
                        entity,
                        gameworldInstance.CoverSystem,
                        gameworldInstance.ConcealmentSystem));
            }

            return pathCostCalculations;
        }

        /// <summary>
        /// Cell filter to filter out cells that should not be considered for a path
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public ICellValidCondition GetCellValidCondition(Entity entity)
        {
            var cellValidConditionFactoryComponent = entity.GetComponent<ICellValidConditionFactory>();
            ICellValidCondition cellValidCondition;
            // An entity-specific ICellValidConditionFactory component takes precedence. Without
            // one, IsCellFreeForMovementCondition is used as the default filter.
            if (cellValidConditionFactoryComponent != null)
            {
                cellValidCondition = cellValidConditionFactoryComponent.Create(entity);
            }
            else
            {
                cellValidCondition = new IsCellFreeForMovementCondition(entity);
            }

            return cellValidCondition;
        }

        /// <summary>
        /// Platform dependent calculation of AP needed for traversing a path
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="pathResult"></param>
        /// <returns></returns>
        public NeededActionsForMovement GetActionCosts(Entity entity, IPathResult pathResult)
        {
            // If the entity's evaluator is an ActionPointEvaluator, it reads the multiplier from
            // pathResult.Parameters, not from this object, and the two may differ.
            var evaluator = entity.GetActionCostEvaluator();
            return NeededActionsForMovement.CreateFromNeededActions(evaluator.GetCost(pathResult));
        }

        public List<IPathCostCalculation> GetMovementRangeCostCalculations()
        {
            // Range calculations consider only MovementPathCostCalculation, unlike
            // GetPathCostCalculations, which collects calculations supplied by the entity's
            // components.
            return new List<IPathCostCalculation>
                       {
                           new MovementPathCostCalculation()
                       };
        }
    }
}
