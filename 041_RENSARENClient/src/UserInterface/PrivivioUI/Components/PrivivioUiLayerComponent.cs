/*
 * Tags a scene object with a layer id; PrivivioUIManager turns each found instance into a layer.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PrivivioUI.Components
{
  [IgnoreForCoverage]
  public class PrivivioUiLayerComponent : MonoBehaviour
  {
    public PrivivioUILayerId LayerId;
  }
}
