/*
 * The turn-start notice, which can only be shown or hidden.
 */
namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IStartTurnNotificationView
    {
        void Show();
        void Hide();
    }
}
