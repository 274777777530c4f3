/*
 * Offers one operation: toggling the console panel.
 */
namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IConsolePanelController
    {
        void ToggleConsole();
    }
}
