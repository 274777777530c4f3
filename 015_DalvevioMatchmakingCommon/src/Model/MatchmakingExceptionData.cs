/*
 * One error entry: which parameter failed, its error code and a message.
 */
using System;
using Dalvevio.Matchmaking.Common.Enums;

namespace Dalvevio.Matchmaking.Common.Model
{
    public class MatchmakingExceptionData
    {
        public String ParameterName { get; set; }
        public ErrorCodes ErrorCode { get; set; }
        public String ErrorMessage { get; set; }
        public MatchmakingExceptionData()
        {

        }
        public MatchmakingExceptionData(String parameterName, ErrorCodes errorcode, String errormessage = "")
        {
            ParameterName = parameterName;
            ErrorCode = errorcode;
            // An empty or missing message falls back to the code's description. For example,
            // ("TeamSize", ErrorCodes.NotFound) gives "Parameter value was not found".
            ErrorMessage = string.IsNullOrEmpty(errormessage) ? Helper.GetEnumDescription(errorcode) : errormessage;
        }
    }
}
