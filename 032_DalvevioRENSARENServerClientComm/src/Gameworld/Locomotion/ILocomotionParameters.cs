using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Parameters which influence the action cost for the locomotion.
    /// </summary>
    public interface ILocomotionParameters
    {

        /// <summary>
        /// Scales the entity's AP when computing the movement range, as in MovementRange - EntityAp
        /// * ApMultiplier.
        /// </summary>
        float ActionPointsMultiplier { get; }

        /// <summary>
        /// Gets a boolean value to make it possible to be (temporary) unnoticed (e.g. sneaking) while moving. 
        /// Later, the original default noise valueNoiseActivity of unit will be used.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can be concealed; otherwise, <c>false</c>.
        /// </value>
        bool CanBeConcealed { get; }

        /// <summary>
        /// Gets the noise activity defined if unconcealed..
        /// </summary>
        /// <value>
        /// The noise activity.
        /// </value>
        int NoiseActivity { get; }

        /// <summary>
        /// The resource path of the material used to highlight the path.
        /// </summary>
        string PathHighlighterMaterialResourcePath { get; }

        /// <summary>
        /// The stance the entity takes while it moves.
        /// </summary>
        Stance DesiredStance { get; }

        /// <summary>
        /// Indicates, whether the entity will move without weapon despite of its state.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [move without weapon]; otherwise, <c>false</c>.
        /// </value>
        bool MoveWithoutWeapon { get; }
        /// <summary>
        /// When true, FixedMovementRange is used instead of the range computed from AP.
        /// </summary>
        bool UseFixedMovementRange { get; }
        /// <summary>
        /// Used only when UseFixedMovementRange is true.
        /// </summary>
        float FixedMovementRange { get; }
        /// <summary>
        /// The activity that is played when jumping down.
        /// </summary>
        int JumpDownActivity { get; }

        /// <summary>
        /// Returns a LUT for jump down activities
        /// </summary>
        Dictionary<HeightConquerType, float> JumpDownLookUpTable { get; }

        /// <summary>
        /// Gets the additional parameter.
        /// </summary>
        /// <value>
        /// The animator speed parameter value.
        /// </value>
        int AnimatorSpeedParameterValue { get; }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        int Id { get; }

        /// <summary>
        /// Gets the effective movement range multiplier.
        /// EffectiveMovementRange = MovementRange * /Multiplier/ - EntityAp * ApMultiplier.
        /// </summary>
        /// <value>
        /// The effective movement range multiplier.
        /// </value>
        float EffectiveMovementRangeMultiplier { get;  }

        /// <summary>
        /// Gets the effective movement range addition.
        /// EffectiveMovementRange = (MovementRange - EntityAp * ApMultiplier) * Multiplier + /AddtionConstant/.
        /// </summary>
        /// <value>
        /// The effective movement range addition.
        /// </value>
        float EffectiveMovementRangeAddition { get; }

        /// <summary>
        /// Should be 0 or negative, as this will be subtracted from the calculated movement range
        /// </summary>
        float ReducedSkillRange { get; set; }

        /// <summary>
        /// Gets the cost of the path.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        /// <returns>The cost of the path as a list of cost defining functors.</returns>
        List<IPathCostCalculation> GetPathCostCalculations(Entity entity, IGameworldInstance gameworldInstance);

        /// <summary>
        /// The cost calculations which influence the calculation of the movement range.
        /// </summary>
        /// <returns>The cost functors of the characters locomotion set up.</returns>
        List<IPathCostCalculation> GetMovementRangeCostCalculations();

        /// <summary>
        /// Decides which cells the entity may enter.
        /// </summary>
        ICellValidCondition GetCellValidCondition(Entity entity);
        
        /// <summary>
        /// Each condition can reject a link between cells.
        /// </summary>
        List<ILinkValidCondition> GetLinkValidConditions(Entity entity);

        /// <summary>
        /// Returns the AP cost of the given path for this entity.
        /// </summary>
        NeededActionsForMovement GetActionCosts(Entity entity, IPathResult pathResult);
    }
}
