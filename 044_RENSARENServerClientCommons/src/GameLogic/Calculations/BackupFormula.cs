/*
 * Counts how many agents in the gameworld satisfy Condition when each agent in turn is made the
 * target. The count is stored in the workspace parameters under the backup parameter id, replacing
 * any earlier value.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Parameters;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class BackupFormula : ACalculation
    {
        #region Constructors

        public BackupFormula() : base(GameLogicIDs.CombatFormulaIdentifiers.BackupFormula)
        {
        }

        #endregion

        #region Properties

        public ICondition<ActivityParameters> Condition { get; set; }

        #endregion

        #region ICalculation implementation

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // Select is lazy, so one context per agent is built only as Count walks the sequence.
            var contexts = activityContext.GameworldInstance.EntitySystem.GetAllAgents().Select(a => CreateContextFromAgent(a, activityContext));
            // Every agent counts, the source included; for example, four agents of which three
            // meet the condition store 3.
            var numberOfMetConditions = contexts.Count(Condition.IsFulfilledBy);
            activityContext.Workspace.Parameters().AddOrReplace(GameLogicIDs.Gameplay.ParameterBackup, numberOfMetConditions);
        }

        #endregion

        private ActivityParameters CreateContextFromAgent(Agent agent, ActivityParameters activityContext)
        {
            // Position and target are set on the result of ShallowCopy, not on activityContext
            // itself.
            var context = activityContext.ShallowCopy();
            context.TargetPosition = activityContext.GameworldInstance.EntitySystem.GetComponent<IPositionComponent>(agent).GridPosition;
            context.Target = activityContext.GameworldInstance.EntitySystem.GetComponent<IIdentifiableComposite>(agent);
            return context;
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Only Condition is serialized beyond the base Id.
                yield return new KeyValuePair<string, SerializableMember>("Condition", new SerializableMember(this, "Condition"));
            }
        }
    }
}
