/*
 * Sends statistics events through the account communication object by serializing each message to
 * a JSON string. One serializer, created in the constructor, is reused for every call. Nothing is
 * buffered: each LogEvent call serializes and forwards right away.
 */
using Dalvevio.Core.Compatibility.Serialization;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.Core.Compability.Statistics;

namespace RENSAREN.Client.Sound.Statistics
{
    public class ClientAplayStatisticsLogger : IStatisticsLogger
    {
        private readonly IAccountCommunicationObject mAccountCommunicationObject;
        private readonly JsonFxSerializer mJsonFxSerializer;

        public ClientAplayStatisticsLogger(IAccountCommunicationObject accountCommunicationObject)
        {
            mAccountCommunicationObject = accountCommunicationObject;
            mJsonFxSerializer = new JsonFxSerializer(true);
        }

        public void LogEvent(IStatisticsMessage message)
        {
            mAccountCommunicationObject.LogStatisticsEvent(mJsonFxSerializer.Serialize(message));
        }
    }
}
