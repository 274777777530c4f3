/*
 * Turns a flag from the trigger activity context into a cinematic scope visualization. The
 * calculation reads a string entry from the source workspace's trigger activity context and
 * records whether it equals "true". The result then passes that flag to the visualization factory.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class PushCinematicScopeCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Key under which the flag is looked up; it defaults to the animator bool entry.
        /// </summary>
        public string ContextEntryValue { get; set; } = TriggerActivity.ContextEntries.AnimatorValueBool;

        [UsedImplicitly]
        public PushCinematicScopeCalculation()
        {}

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // String equality is ordinal and case-sensitive, so only exactly "true" enables;
            // "True", "1" or a null value all give false.
            bool enabled = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntryValue) == "true";
            return new PushCinematicScopeCalculationResult(entity, enabled);
        }

        /// <summary>
        /// Shared by every instance, and names the animator bool entry whatever ContextEntryValue
        /// is set to.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[] { TriggerActivity.ContextEntries.AnimatorValueBool };

        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                return sRequiredContextEntries;
            }
        }
    }

    public class PushCinematicScopeCalculationResult : ACalculationResult
    {
        private readonly bool mEnabled;

        public PushCinematicScopeCalculationResult(Entity target, bool enabled) : base(target)
        {
            mEnabled = enabled;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The only thing the item carries is the flag read when the calculation ran.
            return visualizationItemFactory.CreatePushCinematicScopeVisualizationItem(mEnabled);
        }
    }
}
