/*
 * Answers which agents an activity involves: its source, a main target that may be null, all cores
 * and agents, the source's team, and the ids that match a query over individual effect feedbacks.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface IVisualActivityParameterSource
    {
        IEnumerable<int> GetAllInvolvedAgentIDs();
        IEnumerable<int> GetAllAgentIDs(Func<AnEffectFeedback, bool> query);
        int Source { get; }
        int? MainTarget { get; }
        int[] AllCores { get; }
        int[] AllAgents { get; }
        IEnumerable<int> GetSourceTeamAgentIds();
    }
}
