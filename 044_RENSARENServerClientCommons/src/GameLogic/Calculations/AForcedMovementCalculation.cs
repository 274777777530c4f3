/*
 * Base for calculations that move an entity by force. A subclass picks a simulation strategy from
 * the source id, the target id and Force. The gameworld's simulator runs that strategy. The result
 * goes into the workspace as a component, and the chain workspace records whether the movement
 * stopped early.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public abstract class AForcedMovementCalculation : ACalculation
    {
        #region Properties

        /// <summary>
        /// Adds Force to the serialized members, next to the Id from the base.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return new Dictionary<string, SerializableMember>
                {
                    {"Force", new SerializableMember(this, "Force")},
                };
            }
        }

        public int Force { get; set; }

        #endregion

        #region ICalculation implementation

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // Both ids are narrowed from the ulong Id to int, the type the strategy factory takes.
            var sourceId = (int)activityContext.Source.Id;
            var targetId = (int)activityContext.Target.Id;

            var strategy = SelectStrategy(sourceId, targetId, activityContext.GameworldInstance.ForcedMovementSimulationStrategyFactory);
            var result = activityContext.GameworldInstance.ForcedMovementSimulator.Simulate(strategy);

            // This is overwritten on each apply, so it reflects only the most recent forced
            // movement in the chain.
            activityContext.ActivityChainWorkspace.InterruptedForceMovement = result.HasStoppedPrematurely;

            activityContext.Workspace.AddComponent(result);
        }

        #endregion

        /// <summary>
        /// Subclass hook that chooses which kind of forced movement to simulate.
        /// </summary>
        protected abstract IForcedMovementSimulationStrategy SelectStrategy(int agentId, int targetId, IForcedMovementSimulationStrategyFactory forcedMovementSimulationStrategyFactory);

        #region Constructors

        protected AForcedMovementCalculation(ulong id)
            : base(id)
        {
        }

        #endregion
    }
}
