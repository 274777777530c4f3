/*
 * Spawns a floating text showing the given message.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization
{
    public interface IFloatingtextSpawn
    {
        void Spawn(string message);
    }
}
