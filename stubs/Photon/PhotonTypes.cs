// Stand-in for the types of the Photon client library (ExitGames.Client.Photon) that 038 uses:
// the listener interface, operation responses, events, status codes, debug levels, protocols and
// the custom-type delegates.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Only Udp and Tcp exist here, while the Photon library also defines WebSocket and
    /// WebSocketSecure.
    /// </summary>
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
        Tcp = 1
    }

    public enum DebugLevel : byte
    {
        OFF = 0,
        ERROR = 1,
        WARNING = 2,
        INFO = 3,
        ALL = 5
    }

    /// <summary>
    /// Only five status codes exist here, while the Photon library defines many more, such as
    /// timeout and encryption codes.
    /// </summary>
    public enum StatusCode
    {
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        Exception = 1026,
        DisconnectByServer = 2041
    }

    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);

        void OnOperationResponse(OperationResponse operationResponse);

        void OnStatusChanged(StatusCode statusCode);

        void OnEvent(EventData eventData);
    }

    public class OperationResponse
    {
        public byte OperationCode;

        /// <summary>
        /// 0 for success; any other value is an error code of the server.
        /// </summary>
        public short ReturnCode;

        public string DebugMessage;

        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte parameterCode]
        {
            get
            {
                object value;
                return Parameters.TryGetValue(parameterCode, out value) ? value : null;
            }
            set { Parameters[parameterCode] = value; }
        }

        public override string ToString()
        {
            return string.Format("OperationResponse {0}: ReturnCode: {1}", OperationCode, ReturnCode);
        }
    }

    public class EventData
    {
        public byte Code;

        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte key]
        {
            get
            {
                object value;
                return Parameters.TryGetValue(key, out value) ? value : null;
            }
            set { Parameters[key] = value; }
        }

        public override string ToString()
        {
            return string.Format("Event {0}", Code);
        }
    }
}
