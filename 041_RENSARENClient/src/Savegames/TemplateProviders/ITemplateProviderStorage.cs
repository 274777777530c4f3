/*
 * Finds the template provider for a component type, by Type or generic argument, and checks
 * whether one exists.
 */
using RENSAREN.Core.Compatibility.Components;
using System;

namespace RENSAREN.Client.Savegames.TemplateProviders
{
    public interface ITemplateProviderStorage
    {
        bool HasTemplateProvider( Type type );
        ITemplateProvider GetTemplateProvider( Type componentType );
        ITemplateProvider<T> GetTemplateProvider<T>() where T : class;
    }
}
