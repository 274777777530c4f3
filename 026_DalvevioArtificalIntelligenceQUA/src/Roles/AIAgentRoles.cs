/*
 * Predefined agent roles held as public static fields, with reflection helpers that find one role
 * by field name or list them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Roles
{
    public static class AIAgentRoles
    {
        public static readonly AIAgentRole NO_ROLE = new AIAgentRole("NO_ROLE") { Initiative = 0 };
        public static readonly AIAgentRole Basic = new AIAgentRole("Basic") { Initiative = 10 };
        /// <summary>
        /// Buffer has initiative 0, the same as NO_ROLE.
        /// </summary>
        public static readonly AIAgentRole Buffer = new AIAgentRole("Buffer") { Initiative = 00 };
        public static readonly AIAgentRole Flanker = new AIAgentRole("Flanker") { Initiative = 20 };
        public static readonly AIAgentRole Sniper = new AIAgentRole("Sniper") { Initiative = 40 };
        public static readonly AIAgentRole Defender = new AIAgentRole("Defender") { Initiative = 30 };
        public static readonly AIAgentRole BlissZombie = new AIAgentRole("BlissZombie") { Initiative = 70 };
        public static readonly AIAgentRole Civilian = new AIAgentRole("Civilian") { Initiative = 10 };

        public static AIAgentRole GetRoleFromName(string name)
        {
            // Matches the field name, not DebugName, and ignores case: "sniper" finds Sniper. An
            // unmatched or null name returns null.
            FieldInfo field = typeof(AIAgentRoles).GetFields().FirstOrDefault(a => string.Equals(name, a.Name, StringComparison.InvariantCultureIgnoreCase));
            return field?.GetValue(null) as AIAgentRole;
        }

        public static List<AIAgentRole> All()
        {
            // NO_ROLE is excluded by reference, since AIAgentRole defines no == operator; NotNull
            // drops any field that is not an AIAgentRole.
            return typeof(AIAgentRoles).GetFields().Select(a => (a.GetValue(null) as AIAgentRole)).NotNull().Where(b => b != NO_ROLE).ToList();
        }
    }
}
