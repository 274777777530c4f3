/*
 * A simulated cursor whose only controls are Show and Hide.
 */
namespace RENSAREN.UnityCommons.Input.Mouse
{
    public interface ISimulatedCursor
    {
        void Show();

        void Hide();
    }
}
