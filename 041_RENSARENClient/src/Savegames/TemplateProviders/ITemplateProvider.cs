/*
 * Maps template objects to integer ids and back; the generic form narrows both lookups to one
 * class type T.
 */
namespace RENSAREN.Client.Savegames.TemplateProviders
{
    public interface ITemplateProvider
    {
         bool TryGet<T>( int id, out T value ) where T : class;
         int GetId<T>( T instanceValue ) where T : class;
    }

    public interface ITemplateProvider<T> : ITemplateProvider where T : class
    {
        bool TryGet( int id, out T value );
        int GetId( T value );
    }
}
