/*
 * At Start, replaces the transition colors of the Scrollbar on this object with four colors looked
 * up by id in ColorManager. Nothing happens if there is no Scrollbar.
 */
using JetBrains.Annotations;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface.Utilities
{
  [RequireComponent(typeof (Graphic))]
  public class SetScrollBarColorBehaviour : MonoBehaviour
  {
      [FormerlySerializedAs("colorID")]
    public string NormalColorID;
    public string HighlightedColorID;
    public string PressedColorID;
    public string DisabledColorID;

    [UsedImplicitly]
    private void Start()
    {
      var graphic = GetComponent<Scrollbar>();
      if (graphic != null)
      {
        // The multiplier must be 1, because the struct default of 0 would zero out every tint. The
        // fade duration stays 0, so transitions are instant.
        var block = new ColorBlock
        {
          normalColor = ColorManager.Get(NormalColorID),
          highlightedColor = ColorManager.Get(HighlightedColorID),
          disabledColor = ColorManager.Get(DisabledColorID),
          pressedColor = ColorManager.Get(PressedColorID),
          colorMultiplier = 1f
        };

        graphic.colors = block;
      }
    }
  }
}
