/*
 * Base user whose ToString returns Name, leaving the name and sign-in state to subclasses.
 */
namespace Dalvevio.Platform
{
    public abstract class AUser : IUser
    {
        public abstract string Name { get; }
        public abstract bool IsSignedIn { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
