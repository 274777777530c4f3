/*
 * Lets decoders resolve saved references through setters and defer work to a later resolve pass,
 * with access to template providers.
 */
using RENSAREN.Client.Savegames.TemplateProviders;
using System;

namespace RENSAREN.Client.Savegames.Loading
{
    public interface ISavegameLoadUtilities
    {
        void ResolveReference<T>( LoadedValue reference, Action<T> setter ) where T : class;
        void ResolveLater( Action<ISavegameResolveUtilities> resolver );
        ITemplateProviderStorage TemplateProviders { get; }
    }
}
