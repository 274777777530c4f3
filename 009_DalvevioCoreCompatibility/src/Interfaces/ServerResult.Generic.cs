/*
 * A server result that also carries a typed payload and, by default, reports success with code 0
 * and message "OK".
 */
namespace Dalvevio.Core.Compatibility.Interfaces
{
    using Dalvevio.Core.Compatibility.Annotations;

    [DataOnlyObject]
    public sealed class ServerResult<T> : ServerResult
    {
        public ServerResult()
        {
            Code = 0;
            Message = "OK";
        }

        public ServerResult(T result)
            : this()
        {
            Result = result;
        }

        public T Result { get; set; }
    }
}
