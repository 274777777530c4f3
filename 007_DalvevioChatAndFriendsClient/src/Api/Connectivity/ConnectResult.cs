/*
 * Outcome of a connect attempt: a new session, a resumed existing one, or an error.
 */
namespace Dalvevio.ChatAndFriends.Client.Api.Connectivity
{
    internal enum ConnectResult : int
    {
        NewSession,
        ExistingSession,
        Error,
    }
}
