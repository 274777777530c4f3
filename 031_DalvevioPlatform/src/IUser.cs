/*
 * A user as the platform reports it, with a display name and sign-in state.
 */
namespace Dalvevio.Platform
{
    public interface IUser
    {
        string Name  { get; }
        bool IsSignedIn { get; }
    }
}
