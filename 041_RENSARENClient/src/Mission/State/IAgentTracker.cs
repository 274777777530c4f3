/*
 * Tracks one agent's observable health and aether, with its ids, max health and ownership flag.
 * Health can be set, but Aether cannot.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Mission.State
{
    public interface IAgentTracker
    {
        int AgentId { get; }
        ulong PlayerId { get; }

        ObservableInt Health { set; get; }
        int MaxHealth { get; }
        ObservableInt Aether { get; }

        bool IsOwn { get; }
    }
}
