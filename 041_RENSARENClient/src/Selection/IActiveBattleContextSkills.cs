/*
 * Holds the skills currently available in battle, each with its evaluation result, and raises an
 * event when that set changes.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Selection
{
    public interface IActiveBattleContextSkills
    {
        Dictionary<SkillDefinition, ActivityEvaluationResult> AvailableSkills { get; }
        event Action OnAvailableSkillsChanged;
    }
}
