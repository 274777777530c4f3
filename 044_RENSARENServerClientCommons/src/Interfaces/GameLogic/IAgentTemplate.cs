/*
 * Agent template data: name, id, default, super and ulti skill ids, composite, availability and
 * skill loadout. StartTurnSkill is the only member that can also be set.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public interface IAgentTemplate
    {
        string InternalName { get; }

        ulong Id { get; }

        ulong DefaultSkill { get; }
        ulong SuperSkill { get; }
        ulong UltiSkill { get; }
        
        IComposite Composite { get; }

        bool IsAvailable { get; }

        IEnumerable<ulong> SkillLoadout { get; } 
        ulong StartTurnSkill { get; set; }
    }
}
