/*
 * Writes ILevelData for a path and returns a string, and reads level data back from a path.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public interface ILevelDataSerializer
    {
        string SerializeLevelData(string path, ILevelData levelData);
        ILevelData DeserializeLevelData(string path);
    }
}
