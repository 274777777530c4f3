/*
 * Creates a Unity agent GameObject from the skin data that describes its look.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.Visualization.Agents {
    public interface IAgentPrefabInstantiator {
        GameObject InstantiateAgent(ISkinData agentSkinData);
    }
}
