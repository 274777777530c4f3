/*
 * Declares a receiver for a named method call whose arguments come untyped.
 */
namespace FENREREN
{
    public interface IUnityBridge
    {
        void ReceiveMessage(string method, object[] args);
    }

}
