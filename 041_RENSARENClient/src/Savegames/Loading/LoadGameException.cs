/*
 * Exception thrown when a savegame cannot be loaded, such as an unknown component type.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    public class LoadGameException: System.Exception
    {
        public LoadGameException(string message): base(message)
        {
        }
    }
}
