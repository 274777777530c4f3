/*
 * A serializable message carrying one error text; the parameterless constructor leaves it null
 * until set.
 */
namespace TeltaTro.Common
{
    public sealed class ServiceError : ServiceCommunication.ISerializableMessage
    {
        public ServiceError()
        {            
        }

        public ServiceError( string message )
        {
            ErrorMessage = message;
        }

        public string ErrorMessage { get; set; }

    }
}
