/*
 * Gives savegame saving code access to template providers.
 */
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames.Loading
{
    public interface ISavegameSaveUtilities
    {
        ITemplateProviderStorage TemplateProviders { get; }
    }
}
