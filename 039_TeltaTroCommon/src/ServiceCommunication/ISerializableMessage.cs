namespace TeltaTro.Common.ServiceCommunication
{
    /// <summary>
    /// Marks a message that travels through the service envelope. The serializer picks the wire
    /// form by the concrete type, so the interface itself needs no members.
    /// </summary>
    public interface ISerializableMessage
    {
    }
}
