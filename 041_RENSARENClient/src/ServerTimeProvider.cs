/*
 * Follows server time by adding a fixed offset, measured once at construction, to a local time
 * provider. If the server reports 12:00:05 while local UTC is 12:00:00, both Now and UtcNow are
 * shifted by +5 seconds. The offset does not change later, so any local clock drift after
 * construction carries through.
 */
using System;
using RENSAREN.Core.Compability.Time;

namespace RENSAREN.Client
{
    public class ServerTimeProvider : ATimeProvider
    {
        public static ServerTimeProvider Create(DateTime currentServerTime)
        {
            return new ServerTimeProvider(currentServerTime, new DefaultTimeProvider());
        }

        private readonly TimeSpan mTimeDifference;
        private readonly ATimeProvider mDefaultTimeProvider;

        public ServerTimeProvider(DateTime currentServerTime, ATimeProvider defaultTimeProvider)
        {
            // The server time is subtracted from local UtcNow, so it is treated as UTC, and the
            // same offset is also added to local Now.
            mTimeDifference = currentServerTime - defaultTimeProvider.UtcNow;
            mDefaultTimeProvider = defaultTimeProvider;
        }

        public override DateTime Now
        {
            get { return mDefaultTimeProvider.Now + mTimeDifference; }
        }

        public override DateTime UtcNow
        {
            get { return mDefaultTimeProvider.UtcNow + mTimeDifference;}
        }
    }
}
