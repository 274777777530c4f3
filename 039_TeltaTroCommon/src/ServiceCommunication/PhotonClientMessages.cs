/*
 * Plain message shapes: a wrapper around a serializable payload, an envelope addressing a string
 * payload to recipient connections, and a serializable response carrying an operation id, error
 * text and payload.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace TeltaTro.Common.ServiceCommunication
{
    public sealed class PhotonClientMessage
    {
        public ISerializableMessage Payload { get; set; }
    }

    public sealed class ClientMessageEnvelope
    {
        public string[] RecipientConnections { get; [UsedImplicitly] set; }
        public string Payload { get; [UsedImplicitly] set; }
    }

    public sealed class ServiceResponse : ISerializableMessage
    {
        public string ErrorDescription { get; set; }
        public int OperationId { get; set; }

        public ISerializableMessage Payload { get; set; }
    }
}
