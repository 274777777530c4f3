/*
 * Groups the effect feedback entries for one agent id into a single object, read-only after
 * construction.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect
{
    public class AgentEffectFeedback
    {
        public AgentEffectFeedback(int agentId, IEnumerable<AnEffectFeedback> effectFeedback)
        {
            AgentId = agentId;
            EffectFeedbacks = effectFeedback;
        }

        public int AgentId { get; private set; }
        public IEnumerable<AnEffectFeedback> EffectFeedbacks { get; private set; }
    }
}
