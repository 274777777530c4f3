/*
 * Loads a resource of reference type T from a path.
 */
namespace RENSAREN.Client.Interfaces.ResourceLoading
{
    public interface IResourceLoader
    {
        T LoadResource<T>(string path) where T : class;
    }
}
