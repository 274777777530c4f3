/*
 * Attaches a single serialized string identifier, NodeID, to a GameObject.
 */
namespace Dalvevio.Unity.UnityUI.WorldMap
{
    public class NodeVisualComponent : UnityEngine.MonoBehaviour
    {
        public string NodeID;
    }
}
