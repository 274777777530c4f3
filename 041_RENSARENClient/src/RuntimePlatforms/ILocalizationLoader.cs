/*
 * Loads localization data, returning a promise that yields LocalizationData.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace RENSAREN.Client.RuntimePlatforms
{
    public interface ILocalizationLoader
    {
        IPromise<LocalizationData> Load();
    }
}
