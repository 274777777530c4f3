/*
 * Grants the processed entity the skill whose id the triggering activity stored in its context, by
 * adding a StartSkillsComponent holding that id.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class GiveSkillFromContextCalculation : ASharedEntityCalculation {
        /// <summary>
        /// Names SkillId as the one context entry this calculation reads; fsIgnore keeps this fixed
        /// list out of serialized data.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get; } = new string[] {ContextEntries.SkillId};

        [UsedImplicitly]
        public GiveSkillFromContextCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            // The entry is read as an int, so the Skills collection receives exactly one id.
            var skillId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries
                .SkillId);

            return new AddComponentCalculationResult(entity, new StartSkillsComponent {Skills = {skillId}});
        }
    }
}
