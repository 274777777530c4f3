/*
 * Error entry for a broken dependency: it adds the referenced parameter and the values found
 * invalid to a base error entry.
 */
using Dalvevio.Matchmaking.Common.Enums;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.Model
{
    public class DependancyExceptionData : MatchmakingExceptionData
    {
        public List<string> ParameterInvalidValues { get; set; }
        public string ParameterRef { get; set; }
        

        /// <summary>
        /// Copies name, code and message from exceptionData through the base constructor, so an
        /// empty message is replaced with the code's description. The list is stored by reference,
        /// not copied.
        /// </summary>
        public DependancyExceptionData(MatchmakingExceptionData exceptionData, List<string> parameterInvalidValue, string parameterRef)
            : base(exceptionData.ParameterName, exceptionData.ErrorCode, exceptionData.ErrorMessage)
        {
            ParameterInvalidValues = parameterInvalidValue;
            ParameterRef = parameterRef;
        }
    }
}
