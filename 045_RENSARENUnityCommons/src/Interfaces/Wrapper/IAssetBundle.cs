/*
 * Abstracts asset bundle access behind a single lookup by name and requested type.
 */
namespace RENSAREN.UnityCommons.Interfaces.Wrapper
{
    public interface IAssetBundle
    {
        object Load(string name, System.Type type);
    }
}
