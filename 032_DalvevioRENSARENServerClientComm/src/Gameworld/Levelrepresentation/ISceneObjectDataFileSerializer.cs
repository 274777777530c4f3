/*
 * Saves a value of type T to a file path and loads one back from a path.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface ISceneObjectDataFileSerializer<T>
    {
        void SaveTo(string filePath, T level);
        T LoadFromFile(string filePath);
    }
}
