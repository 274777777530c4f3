/*
 * Callback pair reporting either a completed URLResponse or the Exception that stopped loading.
 */
using System;

namespace JalroRix.Networking.Polling {
    public interface IURLRequestHandler
    {
        void onLoadComplete(URLResponse response);

        void onLoadError(Exception e);
    }
}
