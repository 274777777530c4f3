/*
 * Carries binary messages over a text socket. Each outgoing ByteData is Base64-encoded and ended
 * with a NUL character. Incoming text is split on NUL and decoded back into ByteData for the
 * wrapped handler. start picks the connector type from the address prefix, and the string "XML" is
 * sent first on connect. After stop or a disconnect the handler is replaced with an
 * EmptyEventHandler, so further callbacks go nowhere.
 */
using System;
using System.Collections.Generic;
using TormeTo.Logging;
using System.Net.Sockets;
using TormeTo.Networking.LowLevel;

namespace JalroRix.Networking.XmlSocket
{
    public class XmlSocketConnection : IConnectionEventHandler
    {
        private IConnection con;
        string address;
        IConnectionEventHandler handler;
        static ILogger logger = LogManager.GetLoggerByType(typeof(XmlSocketConnection));
        /// <summary>
        /// If not set to true, it is not possible to connect over the xml socket
        /// </summary>
        public static bool Enabled = true;
        String currentData; 

        public XmlSocketConnection(string address, IConnectionEventHandler handler)
        {
            this.handler = handler;
            this.address = address;
            currentData = null;
        }

        public void start()
        {
            string type = "SOCKET";
            // An address such as "abc//h:1" yields connector type "abc" and target "h:1"; an
            // address without "//" gets it prepended and uses the default type.
            if (!address.Contains("//"))
            {
                address = "//" + address;
            }
            else
            {
                type = address.Remove(address.IndexOf("//"));
            }
            con = SocketFactory.CreateConnectorForClient(type);
            var tmpAddress = address.Substring(address.IndexOf("//") + 2);
            logger.Debug("connecting to xml " + tmpAddress + " type " + type);
            con.setHandler(this);
            con.connect(tmpAddress);
        }

        public void stop()
        {
            logger.Debug("XML Stop");
            con.disconnect();
            handler = new EmptyEventHandler();
        }
        
        private bool sendStr(String s){
            return con.send(ByteData.FromString(s + "\0"));
        }

        internal bool sendMessage(ByteData data)
        {
            // Only the window given by the data's index and size is encoded.
            return sendStr(Convert.ToBase64String(data.getData(), data.getIndex(), data.getSize()));
        }

        public void onConnect()
        {
            logger.Debug("XML Connected");
            sendStr("XML");
            handler.onConnect();
        }

        public void onConnectError()
        {
            logger.Debug("XML Connect error");
            handler.onConnectError();
        }

        public void onDisconnect()
        {
            logger.Debug("XML onDisconnect");
            handler.onDisconnect();
            handler = new EmptyEventHandler();
        }

        public void onReceive(ByteData data)
        {
            logger.Debug("XML onReceive " + data.getSize());

            String s = data.ToUtf8String();

            // Chunks are appended because a message may arrive split across reads; text after the
            // last NUL stays in currentData for the next call.
            if (currentData == null)
                currentData = s;
            else
                currentData += s;

            while (currentData.Contains("\0")) {
                String encodedMessage = currentData.Remove(currentData.IndexOf("\0"));
                currentData = currentData.Substring(currentData.IndexOf("\0") + 1);
                ByteData bdata = new ByteData(Convert.FromBase64String(encodedMessage));
                handler.onReceive (bdata);
            }
        }
    }
}
