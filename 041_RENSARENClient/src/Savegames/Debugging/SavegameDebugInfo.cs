namespace RENSAREN.Client.Savegames.Debugging
{
    /// <summary>
    /// Implementing classes contain debug information which is valuable to keep track of
    /// </summary>
    public abstract class SavegameDebugInfo
    {
    }
}
