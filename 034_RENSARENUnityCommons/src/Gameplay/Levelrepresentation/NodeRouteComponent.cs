/*
 * When selected, marks a route's NodeComponents in the scene view with a NodeRadius sphere at each
 * node. The component also carries the route's Template id.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;


namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public class NodeRouteComponent : MonoBehaviour
  {
    public int FontSize = 30;
    public float NodeRadius = 15f;
    public List<NodeComponent> Nodes = new List<NodeComponent>();

    [GameLogicIdField(typeof(Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.Routes.MetaMapRouteIDs))]
    public int Template = Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.Routes.MetaMapRouteIDs.INVALID_ROUTE;

    private void OnDrawGizmosSelected() {
      CheckFont();

      foreach (var node in Nodes) {
        var nodeColor = Color.yellow;

        // Last is checked before first, so a one-node route shows red. In longer routes the start
        // is blue, the end red and the rest yellow.
        if (node == Nodes.Last()) {
          nodeColor = Color.red;
        } else if (node == Nodes.First()) {
          nodeColor = Color.blue;
        }


        Gizmos.color = nodeColor;
        Gizmos.DrawSphere(node.transform.position, NodeRadius);
      }
    }

    private static GUIStyle mLargeFontStyle;
    /// <summary>
    /// Creates the static style once from the label skin, then keeps its size equal to this
    /// instance's FontSize; all instances share it.
    /// </summary>
    private void CheckFont() {
      if (mLargeFontStyle == null) {
        mLargeFontStyle = new GUIStyle(GUI.skin.label);
        mLargeFontStyle.normal.textColor = Color.white;
      }
      if (mLargeFontStyle.fontSize != FontSize) {
        mLargeFontStyle.fontSize = FontSize;
      }
    }
  }
}
