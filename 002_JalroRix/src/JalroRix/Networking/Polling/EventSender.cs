/*
 * Sends outgoing messages as Base64 query variables on HTTP GETs to address/S, tagged with the
 * session id. At most one request is in flight: while one is waiting, new events only accumulate.
 * When it completes, any pending events go out together as msg0, msg1 and so on. The events lock
 * guards the list and the waiting flag, and the request itself is started outside the lock.
 */
using System.Collections.Generic;
using System;
using TormeTo.Networking.LowLevel;
using TormeTo.Utils;

namespace JalroRix.Networking.Polling
{
    class EventSender : IURLRequestHandler
    {
        int retries, maxRetries = 2;

	    String sessionId;

	    List<String> events;

	    bool waiting;

	    String address;

	    URLRequest request;

        public EventSender(String address_)
        {
		    sessionId = null;
		    events = new List<String>();
		    waiting = false;
		    address = address_;
		    request = null;
	    }

        public void setSessionId(String sessionId)
        {
		    this.sessionId = sessionId;
	    }

        public void trySend()
        {
		    URLRequest toLoad;
		    lock (events)
		    {
		    if (waiting)
            {
			    return;
		    }
		    // retries restarts for each new batch. The list is cleared once its items are copied
		    // into the request, so each event is sent in one batch only.
		    retries = 0;
		    waiting = true;
		    request = new URLRequest(address + "/S");
		    request.addVariable("nc", SyncedTime.GetMsTimeAsString());
		    request.addVariable("sessionId", sessionId);
		    for (int i = 0; i < events.Count; ++i)
		    {
                request.addVariable("msg" + i, events[i]);
		    }
		    events.Clear();
		    toLoad = request;
		    }
		    toLoad.load(this);
	    }

        public void addEvent(ByteData data)
        {
		    String event_ = Convert.ToBase64String(data.getData(), 0, data.getSize());
		    lock (events)
		    {
		        events.Add(event_);
		    }

            if (event_.Contains(" "))
            {
                throw new Exception("Added event with space in base64 " + event_);
            }
		    trySend();
	    }

        public void onLoadComplete(URLResponse response)
        {
            bool pending;
            lock (events)
            {
                // waiting is cleared under the lock, then anything queued in the meantime is sent.
                waiting = false;
                pending = events.Count > 0;
            }
            if (pending)
            {
                trySend();
            }
	    }

        public void onLoadError(Exception e)
        {
            Console.WriteLine("EventSender Error");
		    // A failed send is retried up to maxRetries times; after that waiting is cleared so
		    // later events can be sent.
		    if (retries < maxRetries)
            {
			    Console.WriteLine("retrying");
			    retries++;
			    request.load(this);
		    }
		    else
		    {
			    // The response argument is not read, so null is enough to release waiting and
			    // flush pending events.
			    onLoadComplete(null);
		    }
	    }
    }
}
