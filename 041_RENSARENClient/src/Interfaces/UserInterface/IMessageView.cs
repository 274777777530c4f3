/*
 * A view that shows a text message and can hide it.
 */
namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IMessageView
    {
        void ShowMessage(string message);
        void Hide();
    }
}
