/*
 * Sets the text color of the ITextMeshProUGUIAccess component on this object from the ColorManager
 * entry for the stored id. This happens at Start and whenever the id is set while the behaviour is
 * enabled.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using JetBrains.Annotations;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;
using UnityEngine.Serialization;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class SetTextColorBehavior : MonoBehaviour
  {
    [SerializeField, FormerlySerializedAs("colorID")]
    private string ColorID;
    
    public string ColorId
    {
      get { return ColorID; }
      set
      {
        ColorID = value;
        if (enabled)
          UpdateColor();
      }
    }

    [UsedImplicitly]
    private void Start()
    {
      UpdateColor();
    }

    private void UpdateColor()
    {
      var graphic = GetComponent<ITextMeshProUGUIAccess>();
      // Without that component the call does nothing.
      if (graphic != null)
        graphic.Color = ColorManager.Get(ColorID);
    }
  }
}
