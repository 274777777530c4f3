/*
 * Fetches a balanced server address over HTTP and reports it to an IBalanceReceiver. findServer
 * requests address + "/servers" + the current millisecond time + ".txt", and the response text
 * goes to onAddressReceived. Any load error, whether thrown while starting or reported later, is
 * logged and then ends in onAddressFailure.
 */
using System;
using TormeTo.Utils;
using JalroRix.Networking.Polling;
using TormeTo.Logging;

namespace JalroRix.Networking
{
    public class BalanceInfoFetcher : IURLRequestHandler
    {
        static ILogger logger = LogManager.GetLoggerByType(typeof (BalanceInfoFetcher));

        String address;

        URLRequest request;

        IBalanceReceiver handler;

        public BalanceInfoFetcher(string address, IBalanceReceiver handler)
        {
            this.handler = handler;
            this.address = address;
        }

        public void findServer()
        {
            // The millisecond time in the file name makes each call request a different URL.
            String addr = address + "/servers" + SyncedTime.GetMsTimeAsString() + ".txt";
            request = new URLRequest(addr);
            logger.Info("Starting HTTP Balancing Request " + addr);
            try
            {
                request.load(this);
            }
            catch (Exception e)
            {
                onLoadError(e);
            }
        }

        public void onLoadComplete(URLResponse response)
        {
            handler.onAddressReceived(response.ResultText);
        }

        public void onLoadError(Exception e)
        {
            logger.Warn("Error while fetching balanced address: " + e.ToString() + " Stacktrace:" + e.StackTrace);
            handler.onAddressFailure();
        }
    }
}
