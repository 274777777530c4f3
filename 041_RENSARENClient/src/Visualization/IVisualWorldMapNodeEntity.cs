/*
 * Visual entity for a world-map graph node. It exposes the node's game object, its node view
 * model, and observable values for locked, hidden and reachable state, name, description, maximum
 * and current health, and scout state, so data bindings can follow their changes. Its methods
 * refresh the node state and set reachability, hover and name-tooltip visibility.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;

namespace RENSAREN.Client.Visualization
{
    public interface IVisualWorldMapNodeEntity : IGenericVisualEntity
    {
        IGraphNode GraphNode { get; }

        GameObject GameObject { get; }
        IObservableValue<bool> IsLocked { get; }
        IObservableValue<bool> IsHidden { get; }
        IObservableValue<string> NodeName { get; }
        IObservableValue<string> NodeDescription { get; }
        IObservableValue<bool> IsReachable { get; }
        IObservableValue<int> NodeMaximumHealth { get; }
        IObservableValue<int> NodeCurrentHealth { get; }
        IObservableValue<int> ScoutStateID { get; }


        INodeViewModel NodeViewModel { get; }

        void UpdateNodeState();
        void SetIsReachable(bool reachable);
        void SetHovered(bool hovered);

        void ShowNameToolTip(bool show);
    }
}
