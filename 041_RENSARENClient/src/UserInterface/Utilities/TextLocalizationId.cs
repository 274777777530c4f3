/*
 * Fills this object's text component with the translation of LocalizationId, once in Awake; later
 * changes to the field are not shown.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
  [UsedImplicitly]
  public class TextLocalizationId : MonoBehaviour
  {
    [LocalizationIdField]
    public string LocalizationId = "";

    private void Awake()
    {
      var textMesh = GetComponent<ITextMeshProUGUIAccess>();
      if (textMesh == null)
      {
        // Without the text access component, the only effect is an error that names the
        // GameObject.
        Logger.Default.Error(string.Format("No TextMeshProUGUIAccess on {0}", gameObject));
      }
      else
      {
        textMesh.Text = LocalizationManager.Instance.TranslateText(LocalizationId);
      }
    }
  }
}
