/*
 * A result object holding a numeric code and a message. The parameterless constructor sets code 0
 * and message "OK".
 */
namespace Dalvevio.Core.Compatibility.Interfaces
{
    using Dalvevio.Core.Compatibility.Annotations;

    [Virtual]
    [DataOnlyObject]
    public class ServerResult : IServerResult
    {
        public ServerResult()
        {
            Code = 0;
            Message = "OK";
        }

        /// <summary>
        /// Lets a caller set any code and message pair, for example an error result.
        /// </summary>
        public ServerResult(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; set; }
        public string Message { get; set; }
    }
}
