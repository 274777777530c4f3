/*
 * Marks the object that PrivivioUIManager.Init finds and stores as Root.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PrivivioUI.Components
{
  [IgnoreForCoverage]
  public class PrivivioUiRootComponent : MonoBehaviour
  {
  }
}
