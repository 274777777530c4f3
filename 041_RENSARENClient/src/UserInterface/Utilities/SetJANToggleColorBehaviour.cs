/*
 * At Start, builds a ColorBlock from four ids resolved through ColorManager and assigns it to the
 * JANToggle on this object. It does nothing when that component is absent.
 */
using Dalvevio.Unity.UnityUI;
using JetBrains.Annotations;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface.Utilities
{
  [RequireComponent(typeof (Graphic))]
  public class SetJANToggleColorBehaviour : MonoBehaviour
  {
    [FormerlySerializedAs("colorID")] public string NormalColorID;
    public string HighlightedColorID;
    public string PressedColorID;
    public string DisabledColorID;

    [UsedImplicitly]
    private void Start()
    {
      // The colors are read only once, here; later changes to the id fields are not applied.
      var graphic = GetComponent<JANToggle>();
      if (graphic != null)
      {
        // colorMultiplier is set here to 1 rather than left at the ColorBlock struct default.
        var block = new ColorBlock
        {
          colorMultiplier = 1f,
          normalColor = ColorManager.Get(NormalColorID),
          highlightedColor = ColorManager.Get(HighlightedColorID),
          disabledColor = ColorManager.Get(DisabledColorID),
          pressedColor = ColorManager.Get(PressedColorID)
        };

        // The block's fade duration is left at the struct default of 0.
        graphic.colors = block;
      }
    }
  }
}
