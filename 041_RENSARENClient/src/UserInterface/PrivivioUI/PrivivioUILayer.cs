/*
 * Wraps one UI layer's GameObject and its id, both taken from the layer component. Callers can
 * reparent objects under the layer and reorder them among their siblings; in Unity UI a later
 * sibling is drawn over an earlier one.
 */
using RENSAREN.Client.UserInterface.PrivivioUI.Components;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PrivivioUI
{
  public class PrivivioUILayer : IPrivivioUILayer
  {
    private GameObject mLayerObject;

    public PrivivioUILayer(PrivivioUiLayerComponent component)
    {
      mLayerObject = component.gameObject;
      Id = component.LayerId;
    }

    public PrivivioUILayerId Id { get; private set; }

    public void TransferObject(GameObject gameObject)
    {
      // Passing false keeps the object's local position, rotation and scale instead of its world
      // placement.
      gameObject.transform.SetParent(mLayerObject.transform, false);
    }

    public void MoveToFront(GameObject gameObject)
    {
      gameObject.transform.SetAsLastSibling();
    }

    public void MoveToBack(GameObject gameObject)
    {
      gameObject.transform.SetAsFirstSibling();
    }

    public int GetSiblingIndex(GameObject gameObject)
    {
      return gameObject.transform.GetSiblingIndex();
    }

    public void MoveToIndex(GameObject gameObject, int index)
    {
      gameObject.transform.SetSiblingIndex(index);
    }
  }
}
