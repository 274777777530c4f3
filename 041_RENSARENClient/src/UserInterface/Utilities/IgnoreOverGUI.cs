/*
 * An empty MonoBehaviour with no members, usable as a marker component.
 */
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class IgnoreOverGui : MonoBehaviour
  {
  }
}
