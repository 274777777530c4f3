/*
 * Describes a skill: identity and display text, its activity, an unlock condition with a
 * pre-calculation, grouping, mode, type and targeting mode, plus configurations chosen through a
 * selection strategy. Defaults give one empty configuration, the default selection strategy, an
 * empty tag array and order 0. Priority data lives in DefaultSkillPriority and in the nested
 * Override, which pairs a tag with a priority. Target filters are kept separately for the selected
 * item and for mouse-over.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public class SkillDefinition
    {
        public string FailedSkillConfigurationBarkReference;

        public int Id { get; set; }

        public string Name { get; set; }
        public ITooltipTemplateReady Description { get; set; }
        public string ShortDescription { get; set; }
        public string Icon { get; set; }
        public Activity Activity { get; set; }
        public ICondition<ActivityParameters> UnlockCondition { get; set; }

        public ICalculation<ActivityParameters> UnlockPreCalculation { get; set; }

        public int SkillGroupId { get; set; }

        public int SkillGroupEntryIndex { get; set; }
        
        public SkillMode SkillMode { get; set; }
        public SkillType SkillType { get; set; }
        public SkillTargetMode SkillTargetMode { get; set; }

        /// <summary>
        /// Starts with exactly one blank configuration, so a skill never has an empty configuration
        /// list unless a setter replaces it.
        /// </summary>
        public List<SkillConfiguration> Configurations { get; set; } = new List<SkillConfiguration>
        {
            new SkillConfiguration()
        };

        /// <summary>
        /// Defaults to SkillConfigurationSelectionDefault, so a selection strategy is present even
        /// when none is configured.
        /// </summary>
        public ISkillConfigurationSelection SkillConfigurationSelection { get; set; } = new SkillConfigurationSelectionDefault();

        public bool SetActiveSkillOnMouseOver { get; set; }

        public int DefaultSkillPriority { get; set; }

        /// <summary>
        /// Sets Tags to an empty array so tag checks work without a null test; Order is set to 0
        /// explicitly.
        /// </summary>
        public SkillDefinition()
        {
            Tags = new string[0];
            Order = 0;
        }

        /// <summary>
        /// Pairs a tag with a priority; only one Override is held per skill, through the Overrides
        /// property.
        /// </summary>
        public class Override
        {
            public string Tag { get; set; }
            public int Priority { get; set; }

            public override string ToString()
            {
                return string.Format("{0}.{1}(tag: '{2}', prio: {3})", "SkillDefinition", "Override", Tag, Priority);
            }
        }

        public override string ToString()
        {
            // String concatenation binds tighter than ??, so when no short name exists the
            // fallback is the Id itself as text, for example "42".
            return string.Format("SkillDefinition[{0}]({1})", Name,  GameLogicIDs.GetShortPropertyName(Id) ?? "" + Id);
        }

        public int Order { get; set; }

        public string[] Tags { get; set; }
        public Override Overrides { get; set; }

        public TargetFilter[] ApplyingFiltersForSelectedItem { get; set; }
        public TargetFilter[] ApplyingFiltersForMouseOver { get; set; }
    }
}
