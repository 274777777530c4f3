/*
 * Chooses the transport for one server address and relays its events to an outer handler. start
 * prefers an XML socket connection and falls back to polling at most once, until stop or reconnect
 * resets pollingTried. startBalanced first asks BalanceInfoFetcher for an address, then calls
 * start whether or not that succeeded. Connect errors, and disconnects before any connect, lead to
 * a polling attempt while one is still allowed; otherwise they are reported outward.
 */
using JalroRix.Networking.Polling;
using TormeTo.Networking.LowLevel;
using TormeTo.Logging;
using System;
using JalroRix.Networking.XmlSocket;

namespace JalroRix.Networking
{
    class Connection : IBalanceReceiver, IConnectionEventHandler
    {
        static ILogger logger = LogManager.GetLoggerByType(typeof (Connection));

        bool pollingTried;

        bool wasConnected;

        private bool reconnecting = false;

        BalanceInfoFetcher balanceInfo;

        PollingConnection pollingCon;

        XmlSocketConnection xmlCon;

        String address;

        IConnectionEventHandler handler;

        public Connection(String address, IConnectionEventHandler handler)
        {
            pollingTried = false;
            this.address = address;
            this.handler = handler;
            wasConnected = false;
            balanceInfo = new BalanceInfoFetcher(address, this);
        }

        public void startBalanced()
        {
            balanceInfo.findServer();
        }

        public void start()
        {
            APClient.LastConnectAddress = address;
            // The XML socket is tried only when none exists yet. After it fails xmlCon stays set,
            // so the next call from onConnectError moves on to polling.
            if (xmlCon == null && XmlSocketConnection.Enabled)
            {
                xmlCon = new XmlSocketConnection(address, this);
                xmlCon.start();
            }
            else if (PollingConnection.Enabled && !pollingTried)
            {
                pollingTried = true;
                logger.Debug("Restarting using Polling!");
                // The polling connection is given the outer handler, so its events bypass this
                // class.
                pollingCon = new PollingConnection(address, handler);
                pollingCon.start();
            }
            else
            {
                logger.Debug("Not starting polling again");
            }
        }

        public void reconnect()
        {
            reconnecting = true;
            // The old transports are stopped with the outer handler muted, so their disconnect
            // does not reach it and the new connect is not ignored.
            IConnectionEventHandler outer = handler;
            handler = new EmptyEventHandler();
            stop();
            handler = outer;
            // Resetting these lets start() try the XML socket again from the beginning.
            pollingTried = false;
            xmlCon = null;
            wasConnected = false;
            logger.Info("reconnecting to " + address);
            start();
        }

        public void stop()
        {
            pollingTried = false;
            if (xmlCon != null)
            {
                xmlCon.stop();
                xmlCon = null;
            }
            if (pollingCon != null)
            {
                pollingCon.stop();
                pollingCon = null;
            }
        }

        internal bool sendMessage(ByteData byteData)
        {
            bool ok = false;
            // If both transports exist, both get the message and the polling result decides the
            // return value; with neither, the result is false.
            if (xmlCon != null)
                ok = xmlCon.sendMessage(byteData);
            if (pollingCon != null)
                ok = pollingCon.sendMessage(byteData);

            return ok;
        }

        public void onConnect()
        {
            wasConnected = true;
            handler.onConnect();
        }

        public void onConnectError()
        {
            // Polling is tried only if it is enabled and has not been tried yet; otherwise the
            // error goes outward.
            if (pollingTried || !PollingConnection.Enabled)
                handler.onConnectError();
            else
                start();
        }

        public void onDisconnect()
        {
            // A drop before any successful connect counts as a connect error, so it can still fall
            // back to polling.
            if (wasConnected)
            {
                handler.onDisconnect();
            }
            else
                onConnectError();
        }

        public void onReceive(ByteData data)
        {
            handler.onReceive(data);
        }

        public void onAddressReceived(string address)
        {
            logger.Info("Balanced address received:" + address);
            address = "http://" + address;
            this.address = address;
            start();
        }

        public void onAddressFailure()
        {
            logger.Warn("could not fetch balanced address at " + address + " using using normal address instead");
            start();
        }
    }
}
