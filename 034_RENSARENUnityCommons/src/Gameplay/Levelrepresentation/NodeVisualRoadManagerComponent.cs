/*
 * Only exposes a serialized RoadsTransform reference and has no behaviour of its own.
 */
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public class NodeVisualRoadManagerComponent : MonoBehaviour
  {
    public Transform RoadsTransform;
  }
}
