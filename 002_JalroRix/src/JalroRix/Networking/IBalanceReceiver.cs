/*
 * Declares callbacks reporting either a received address string or a failure without details.
 */
namespace JalroRix.Networking {
    public interface IBalanceReceiver
    {
        void onAddressReceived(string address);
        void onAddressFailure();
    }
}
