/*
 * Bundles the running mission, its gameworld, visual entity registry, entity system and event
 * system so gameplay debugging tools reach them through one object.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Debugger
{
    public interface IGameplayDebuggerContext
    {
        IMissionInstance MissionInstance { get; }
        IGameworldInstance Gameworld { get; }
        IVisualEntityRegistry VisualEntityRegistry { get; }
        EntitySystem EntitySystem { get; }
        IEventSystem EventSystem { get; }
    }
}
