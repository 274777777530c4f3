/*
 * Callbacks for when a GUI action starts, succeeds, or fails with a message.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IGuiInputResultHandler
    {
        void OnSuccessful();
        void OnFailure(string errorMessage);
        void OnActionStarted();
    }
}
