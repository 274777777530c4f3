/*
 * Receives server messages through repeated HTTP GETs. start requests address/C, and the first
 * successful reply is taken as the session id and passed to the handler. After that, address/R is
 * requested with that id again after each reply, which keeps a continuous poll running. Errors
 * while connecting are reported as a connect failure and later errors as a disconnect. After stop,
 * replies and errors are ignored and the handler is replaced by a no-op one.
 */
using System;
using System.Collections.Generic;
using TormeTo.Utils;
using TormeTo.Logging;


namespace JalroRix.Networking.Polling
{
    public class EventReceiver : IURLRequestHandler
    {
        private static ILogger logger_ = LogManager.GetLoggerByType(typeof(EventReceiver));

	    String address;

	    bool receiving;

	    IEventReceiver handler;

	    int maxTime;

	    bool connecting;

	    String sessionId;

	    List<String> events;

	    URLRequest request;

        public EventReceiver(String address_, IEventReceiver handler)
        {
            this.handler = handler;
		    this.handler = handler;
		    events = new List<String>();
		    address = address_;
		    maxTime = 30;
		    
		    sessionId = null;
		    receiving = false;
		    connecting = false;
	    }

        public void start()
        {
		    receiving = true;
		    connecting = true;
		    request = new URLRequest(address + "/C");
		    request.addVariable("nc", SyncedTime.GetMsTimeAsString());
		    request.load(this);
	    }

        public void stop()
        {
		    logger_.Debug("Stopping JalroRix");
		    receiving = false;
		    if (request != null)
                request.close();

		    handler = new EmptyEventHandler();
	    }

        public void sendRequest()
        {
		    request = new URLRequest(address + "/R");
		    request.addVariable("nc", SyncedTime.GetMsTimeAsString());
		    request.addVariable("sessionId", sessionId);
		    request.load(this);
	    }

        public void onLoadComplete(URLResponse response)
        {
		    if (receiving)
            {
			    // The connecting flag separates the session-id reply from later message replies.
			    if (connecting)
                {
				    connecting = false;
				    sessionId = response.ResultText;
				    handler.onSessionReceived(sessionId);
				    sendRequest();
			    }
                else
                {
				    // Replies without "msg" only trigger the next poll. Otherwise each '&' part is
				    // decoded from Base64 after its first '='. For example, "msg0=A&msg1=B" yields
				    // the parts "A" and "B", each delivered as its own message.
				    if (response.ResultText.IndexOf("msg") != -1)
                    {
					    var args = response.ResultText.Split('&');
					    foreach (string s in args)
					    {
                            String param = s.Substring(s.IndexOf("=") + 1);
                            handler.onReceiveMsg(Convert.FromBase64String(param));
					    }
				    }
				    sendRequest();
			    }
		    }
	    }

	    public void onLoadError(Exception e)
        {
		    if (receiving)
            {
			    if (connecting)
                {
				    handler.onConnectFailure(e.ToString());
			    }
                else
                {
				    logger_.Error("could not reconnect because of " + e.ToString() + " " + e.StackTrace);
				    handler.onDisconnect();
			    }
		    }
	    }
    }
}
