/*
 * The four states an IAsynchronousOperation can report: Initial, Working, Success and Error.
 */
namespace RENSAREN.Client.UserInterface.Utilities
{
    public enum AsynchronousOperationState
    {
        Initial,
        Working,
        Success,
        Error
    }
}
