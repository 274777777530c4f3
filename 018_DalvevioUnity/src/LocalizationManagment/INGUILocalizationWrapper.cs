/*
 * Exposes a readable and writable text on a localization wrapper.
 */
namespace Dalvevio.Unity.LocalizationManagment
{
  public interface INGUILocalizationWrapper
  {
    string Text { get; set; }
  }
}
