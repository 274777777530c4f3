/*
 * Exposes the current and default language as get-only strings.
 */
namespace RENSAREN.Client.Interfaces.Localization
{
    public interface ILocalizationChooser
    {
        string CurrentLanguage { get; }
        string DefaultLanguage { get; }
    }
}
