/*
 * Declares one hook that receives an address string and returns a bool.
 */
namespace JalroRix.Addons
{
    public interface IClientAddon
    {
        bool onPreStart(string address);
    }
}
