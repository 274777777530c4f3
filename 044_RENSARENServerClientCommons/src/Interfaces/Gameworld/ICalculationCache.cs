/*
 * Stores objects under string identifiers and retrieves them as a requested reference type; adding
 * reports success.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface ICalculationCache
    {
        bool TryToAddCachedObject(string identifier, object @object);

        T RetrieveCachedObject<T>(string identifier) where T : class;
    }
}
