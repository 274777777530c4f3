/*
 * Contract that manages node visuals for the world map and the battle map. InitializeWorldMap
 * takes node and agent root game objects and a world-map camera. Other members switch node visuals
 * on or off, look up placements and node components by graph node id, and update roads for one
 * node or for all. Road vertices, screen positions and world positions are all queried by string
 * node ids.
 */
using RENSAREN.UnityCommons.Gameplay;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using UnityEngine;

using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace RENSAREN.Client.Visualization.Agents
{
    public interface IVisualNodeManager
    {
        GameObject NodeVisualRootGameObject { get; }
        GameObject WorldAgentRootGameObject { get; }

        void EnableVisualNodes(bool enable);

        bool HasNodePlacement(string graphNodeId);

        NodeComponent GetNodeComponent(string graphNodeId);

        void InitializeWorldMap(GameObject nodeRoot, GameObject agentRoot, UnityEngine.Camera worldMapCamera);
        void InitializeBattleMap();

        void UpdateRoads(IGraphNode graphNode);
        void UpdateRoads();
        Vector3[] GetRoadVerticesFromTo(string fromID, string toID);
        Vector3 NodeIdToWorldMapCameraScreenPosition(string nodeId);
        Vector3 NodeIdToWorldPosition(string nodeId);
    }
}
