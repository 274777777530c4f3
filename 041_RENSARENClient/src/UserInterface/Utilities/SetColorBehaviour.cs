/*
 * Tints the sibling Graphic with the color that ColorManager returns for the stored id. This
 * happens once at Start and again whenever the id is set while the behaviour is enabled.
 */
using JetBrains.Annotations;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface.Utilities
{
  [RequireComponent(typeof (Graphic))]
  public class SetColorBehaviour : MonoBehaviour
  {
    [SerializeField, FormerlySerializedAs("colorID")]
    private string ColorID;


    public string ColorId
    {
      get { return ColorID; }
      set
      {
        ColorID = value;
        // While disabled, the new id is only stored; Start or a later set while enabled applies
        // it.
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
      var graphic = GetComponent<Graphic>();
      if (graphic != null)
        graphic.color = ColorManager.Get(ColorID);
    }
  }
}
