/*
 * Builds the list of agent ids hit by a multi-target effect. The source agent's team id is looked
 * up, and a subclass picks candidate agents using that team id. Each candidate is kept only if the
 * optional Condition holds with that agent as target. The kept ids are added to the workspace as a
 * result component.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Parameters;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public abstract class AMultitargetCalculation : ACalculation
    {
        #region Properties

        public ICondition<ActivityParameters> Condition { get; set; }

        #endregion

        #region ICalculation implementation

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var sourceId = (int) activityContext.Source.Id;
            var entitySystem = activityContext.GameworldInstance.EntitySystem;
            var sourceAgent = entitySystem[sourceId];
            var teamId = entitySystem.GetComponent<TeamComponent>(sourceAgent).TeamID;

            var affectedAgents = GetAffectedAgents(teamId, entitySystem);

            // ToList runs the query right away, so Condition is checked here, against the entity
            // state at this moment.
            activityContext.Workspace.AddComponent(new MultitargetCalculationResult(affectedAgents.Where(a => PassesCondition(a, activityContext)).Select(a => a.Id).ToList()));
        }

        #endregion

        protected abstract IEnumerable<Agent> GetAffectedAgents(int teamId, IEntitySystem entitySystem);

        private bool PassesCondition(Agent agent, ActivityParameters activityContext)
        {
            // A null Condition lets every candidate through.
            if (Condition == null) return true;
            var targetTarget = EntitySystemExtensions.GetComponent<IIdentifiableComposite>(activityContext.GameworldInstance.EntitySystem, agent.Id);
            // The condition context is built from the original one with the candidate as target,
            // so Condition judges that agent.
            var conditionContext = new ActivityParametersBuilder(activityContext)
                .WithTarget(targetTarget)
                .Build();
            return Condition.IsFulfilledBy(conditionContext);
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return new MemberMapBuilder<AMultitargetCalculation>(this)
                    .Property("Condition").Build();
            }
        }

        /// <summary>
        /// All multi-target subclasses share the Multitarget formula id and differ only by their
        /// type.
        /// </summary>
        protected AMultitargetCalculation() : base(GameLogicIDs.CombatFormulaIdentifiers.Multitarget)
        {
        }
    }
}
