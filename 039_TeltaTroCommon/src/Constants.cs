/*
 * Byte codes for the service envelope operation, its parameter keys, and response status.
 */
namespace TeltaTro.Common
{
    public enum OperationCode : byte
    {
        ServiceEnvelope = 100
    }

    public enum ServiceEnvelopeOperationParameters : byte
    {
        Payload = 15,
        OperationId = 12,
        OperationName = 19,
    }

    public enum OperationResponseCode : byte
    {
        Ok = 0,
        /// <summary>
        /// Error takes the next value, 1.
        /// </summary>
        Error
    }
}
