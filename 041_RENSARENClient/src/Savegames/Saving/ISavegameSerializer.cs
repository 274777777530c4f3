/*
 * Turns a savegame into bytes and reads bytes back into an object.
 */
namespace RENSAREN.Client.Savegames.Saving
{
    public interface ISavegameSerializer
    {
        byte[] Serialize( ISavegame savegame );
        object Deserialize( byte[] rawData, int length );
    }
}
