/*
 * Charges a fixed amount of Aether from the source composite. The affordability check and the
 * deduction both use a delta of -RequiredAether on the Aether status value. The deduction reports
 * the amount actually consumed and the remaining Aether.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.GameLogic.Effects;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public class SourceAetherCosts : ASourceCost
    {
        public int RequiredAether { get; set; }

        public SourceAetherCosts() : base(GameLogicIDs.CombatFormulaIdentifiers.AetherCost) { }

        protected override bool CanBeAffordedBy(IIdentifiableComposite composite, ActivityParameters activityParameters)
        {
            StatusValueOperationCondition condition = new StatusValueOperationCondition(StatusValueDefinitions.Aether, -RequiredAether);
            return condition.IsFulfilledBy(composite);

        }

        protected override void DeductFrom(IIdentifiableComposite composite, ActivityParameters context)
        {
            StatusValueOperation operation = new StatusValueOperation(StatusValueDefinitions.Aether, -RequiredAether);
            // ActualDelta is negated so that consumption is reported as a positive amount. For
            // example, a delta of -5 is reported as 5, with the remaining value truncated to int.
            var valueChange = operation.ApplyAndExtractFeedback(composite);
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new ConsumeAetherEffectFeedback(-valueChange.ActualDelta, (int) valueChange.CurrentValue));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get 
            {
                // The property is named by string, so a rename must be mirrored here.
                yield return SerializableMemberUtility.CreateForProperty(this, "RequiredAether");
            }
        }
    }
}
