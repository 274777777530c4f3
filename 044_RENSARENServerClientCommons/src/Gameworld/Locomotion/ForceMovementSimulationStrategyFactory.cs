/*
 * Builds the four forced-movement simulation strategies (push, pull, self-pull and explosive
 * push). Each one is handed the entity system and runtime grid given at construction, so callers
 * supply only agent ids and a force. Every call returns a new strategy object, and the factory
 * keeps no other state.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ForceMovementSimulationStrategyFactory : IForcedMovementSimulationStrategyFactory
    {
        private readonly IEntitySystem mEntitySystem;

        private readonly IRuntimeGrid mRuntimeGrid;

        /// <summary>
        /// Both dependencies are stored as given and are shared by every strategy this factory
        /// creates later.
        /// </summary>
        public ForceMovementSimulationStrategyFactory(IEntitySystem entitySystem, IRuntimeGrid runtimeGrid)
        {
            mEntitySystem = entitySystem;
            mRuntimeGrid = runtimeGrid;
        }

        public IForcedMovementSimulationStrategy CreatePushStrategy(int actorId, int targetId, int force)
        {
            return new ForcedMovementPushStrategy(mEntitySystem, mRuntimeGrid, actorId, targetId, force);
        }

        public IForcedMovementSimulationStrategy CreatePullStrategy(int actorId, int targetId, int force)
        {
            return new ForcedMovementPullStrategy(mEntitySystem, mRuntimeGrid, actorId, targetId, force);
        }

        public IForcedMovementSimulationStrategy CreateSelfPullStrategy(int actorId, int targetId, int force)
        {
            return new ForcedMovementSelfPullStrategy(mEntitySystem, mRuntimeGrid, actorId, targetId, force);
        }

        /// <summary>
        /// Unlike the other three, explosive push takes no target id: only the actor and the force
        /// are passed on.
        /// </summary>
        public IForcedMovementSimulationStrategy CreateExplosivePushStrategy(int actorId, int force)
        {
            return new ForcedMovementExplosivePushStrategy(mEntitySystem, mRuntimeGrid, actorId, force);
        }


    }
}
