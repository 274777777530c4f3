/*
 * Loads localization data and returns an IPromise of LocalizationData.
 */
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Unity.LocalizationManagment
{
  public interface ILocalizationLoader
  {
    IPromise<LocalizationData> Load();
  }
}
