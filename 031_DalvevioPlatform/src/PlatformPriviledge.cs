/*
 * Privileges a caller can ask CheckPrivilege about; multiplayer is the only one.
 */
namespace Dalvevio.Platform
{
    public enum PlatformPriviledge
    {
        Multiplayer,
    }
}
