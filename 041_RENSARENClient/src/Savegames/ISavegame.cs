/*
 * Exposes a savegame's root saved value and its brief.
 */
using RENSAREN.Client.Savegames.Saving;

namespace RENSAREN.Client.Savegames
{
    public interface ISavegame
    {
        ISavedValue Root { get; }
        SavegameBrief Brief { get; }
    }
}
