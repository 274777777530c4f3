namespace RENSAREN.Client.Savegames.Saving
{
    /// <summary>
    /// A node of the savegame tree (object, array, int, float, string, bool, reference, null, debug info
    /// or structured data); the serializers tell the kinds apart by their class.
    /// </summary>
    public interface ISavedValue
    {
    }
}
