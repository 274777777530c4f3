/*
 * Joins an EventReceiver and an EventSender on one address into a single connection. The session
 * id from the receiver goes to the sender before onConnect is raised. Received bytes are wrapped
 * in ByteData, and outgoing data is queued with the sender. Enabled is a static switch, false by
 * default. After stop or a disconnect the handler becomes a no-op one, so later events go nowhere.
 */
using System;
using TormeTo.Networking.LowLevel;

namespace JalroRix.Networking.Polling
{
    public class PollingConnection : IEventReceiver
    {
        public static bool Enabled = false;

	    String address;

	    EventReceiver receiver;

	    EventSender sender;

	    IConnectionEventHandler handler;

        public PollingConnection(String address, IConnectionEventHandler handler)
        {
		    this.handler = handler;
		    this.address = address;
		    receiver = new EventReceiver(address, this);
		    sender = new EventSender(address);
	    }

        public void start()
        {
		    receiver.start();
	    }

        public void stop()
        {
            receiver.stop();
            handler = new EmptyEventHandler();
	    }

        public bool sendMessage(ByteData data)
        {
		    sender.addEvent(data);
		    // Always reports success, because the message is only queued for sending.
		    return true;
	    }


        public void onSessionReceived(String session)
        {
		    sender.setSessionId(session);
		    handler.onConnect();
	    }

        public void onConnectFailure(String reason)
        {
		    handler.onConnectError();
	    }

        public void onDisconnect()
        {
		    handler.onDisconnect();
            handler = new EmptyEventHandler();
	    }

        public void onReceiveMsg(byte[] data)
        {
		    handler.onReceive(new ByteData(data));
	    }
    }
}
