/*
 * Computes an entity's reachable cells. It asks the locomotion system for the entity's effective
 * movement range and passes that, with the entity's grid position, to an
 * IReachablePositionsCalculator. Ranges come back as cell sets and reachability as a NodeList of
 * steps. GetRangeWithCostLimit skips the locomotion system and uses the caller's cost limit
 * directly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ReachableRangesCalculator : IReachableRangesCalculator
    {
        #region Fields

        private readonly ILocomotionSystem mLocomotionSystem;
        private readonly IReachablePositionsCalculator mReachablePositionsCalculator;

        #endregion Fields

        #region Constructors

        public ReachableRangesCalculator(ILocomotionSystem locomotionSystem, IReachablePositionsCalculator reachablePositionsCalculator)
        {
            mLocomotionSystem = locomotionSystem;
            mReachablePositionsCalculator = reachablePositionsCalculator;
        }

        #endregion Constructors

        #region Methods

        public ICellPositionSet GetRangeWithCostLimit(Entity entity, float maxCost)
        {
            return mReachablePositionsCalculator.GetReachablePositionsForMovement(entity.GetAgentGridPosition(),
                                                                                  maxCost, entity);
        }

        #region IReachableRangesCalculator

        public IReachablePositionsCalculator ReachablePositionsCalculator
        {
            get { return mReachablePositionsCalculator; }
        }

        public ReachableRanges GetReachableRanges(Entity entity, ILocomotionParameters parameters)
        {
            // The range is truncated to int: 3.7 becomes 3, and 0.9 becomes 0, which returns Empty
            // without querying any cells.
            int maxRange = (int)mLocomotionSystem.GetEffectiveMovementRange(entity, parameters);

            if (maxRange == 0)
            {
                return ReachableRanges.Empty;
            }

            ICellPositionSet walkRange = mReachablePositionsCalculator.GetReachablePositionsForMovement(entity.GetAgentGridPosition(), maxRange,
                                                                                         entity);

            // Walk and sprint receive the same set, so EffectiveMovementRange yields this set
            // either way.
            return new ReachableRanges(walkRange, walkRange);
        }

        
        public NodeList GetReachabilty(Entity entity, ILocomotionParameters parameters)
        {
            // Unlike GetReachableRanges, the range is passed on without truncation and without the
            // zero check.
            var maxRange = mLocomotionSystem.GetEffectiveMovementRange(entity, parameters);

            return mReachablePositionsCalculator.GetReachablePositionsWithSteps(entity.GetAgentGridPosition(), maxRange,
                                                                                entity);
        }

        #endregion IReachableRangesCalculator

        #endregion Methods
    }
}
