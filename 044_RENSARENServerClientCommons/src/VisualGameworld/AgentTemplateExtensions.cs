/*
 * Reads gameplay values from an agent template's components. Attributes are read from the
 * template's AttributeContainer component. Aether comes from its StatusValueContainer component.
 * Both are fetched through SingleComponent on the template's composite. Numeric values are cast to
 * int before they are returned.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    internal static class AgentTemplateExtensions
    {
        /// <summary>
        /// Returns one skill data entry per id in the loadout, in loadout order. Duplicate ids give
        /// duplicate entries, and an empty loadout gives an empty array.
        /// </summary>
        public static ISkillData[] ResolveSkills(this AgentTemplate template, ISkillDataExtractor skillDataExtractor)
        {
            return
                (from skillId in template.SkillLoadout
                    select skillDataExtractor.Extract(skillId))
                    .ToArray();
        }

        public static int GetHitpoints(this AgentTemplate template)
        {
            return template.GetIntAttribute(GameLogicIDs.Gameplay.AttributeHealth);
        }

        public static int GetMovementRange(this AgentTemplate template)
        {
            return template.GetIntAttribute(Attributes.Movement.ID);
        }

        public static AetherValue GetInitialAether(this AgentTemplate template)
        {
            // The maximum comes from the cap function, and the cast throws InvalidCastException if
            // that function is not a CappedIdentityFunction. The current value comes from the
            // status value itself.
            var statusValue = template.GetStatusValue(StatusValueDefinitions.Aether);
            var max = (int) ((CappedIdentityFunction) statusValue.CapValueFunction).Maximum;
            var current = (int) statusValue.Current;

            return new AetherValue(max, current);
        }

        /// <summary>
        /// Reads the same maximum as GetInitialAether, but without the current value.
        /// </summary>
        public static int GetMaxAether(this AgentTemplate template)
        {
            var container = template.GetContainer<StatusValueContainer>();
            return (int) ((CappedIdentityFunction) container[StatusValueDefinitions.Aether].CapValueFunction).Maximum;
        }

        private static int GetIntAttribute(this AgentTemplate template, ulong attributeId)
        {
            var container = template.GetContainer<AttributeContainer>();
            return (int) container[attributeId].Value;
        }

        private static IStatusValue GetStatusValue(this AgentTemplate template, ulong statusValueId)
        {
            var container = template.GetContainer<StatusValueContainer>();
            return container[statusValueId];
        }

        private static T GetContainer<T>(this AgentTemplate template)
        {
            return template.Composite.SingleComponent<T>();
        }
    }
}
