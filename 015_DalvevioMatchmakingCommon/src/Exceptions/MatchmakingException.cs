/*
 * Exception that carries a container of MatchmakingExceptionData entries. Its constructors accept
 * a list, a single entry or a ready container, and each wraps its input so that Container is never
 * left null. ToString lists only these entries, one per line, instead of the usual type and stack
 * trace.
 */
using System;
using Dalvevio.Matchmaking.Common.Enums;
using Dalvevio.Matchmaking.Common.Model;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dalvevio.Matchmaking.Common.Exceptions
{
    public class MatchmakingException : MatchmakingBaseException
    {
        public MatchmakingExceptionDataContainer Container { get; set; }
        /// <summary>
        /// Container.Errors stays null until assigned; ToString skips it while null.
        /// </summary>
        public MatchmakingException()
            : base()
        {
            Container = new MatchmakingExceptionDataContainer();
        }
        /// <summary>
        /// The sequence is copied into a new list inside a new container.
        /// </summary>
        public MatchmakingException(IEnumerable<MatchmakingExceptionData> errors)
        {
            this.Container = new MatchmakingExceptionDataContainer(errors);
        }
        /// <summary>
        /// A single entry becomes a one-item list.
        /// </summary>
        public MatchmakingException(MatchmakingExceptionData data)
        {
            this.Container = new MatchmakingExceptionDataContainer(data);
        }
        /// <summary>
        /// The given container is stored as is, not copied, so later changes to it show up here.
        /// </summary>
        public MatchmakingException(MatchmakingExceptionDataContainer data)
        {
            this.Container = data;
        }
        /// <summary>
        /// Each entry yields "ErrorCode = …; ParameterName = …; ErrorMessage = …;" and a line
        /// break. ErrorCode prints as the enum member name, for example NotFound rather than 5001.
        /// </summary>
        public override string ToString()
        {
            var _sb = new StringBuilder();
            if (Container.Errors != null)
            foreach (var _exception in Container.Errors)
            {
                _sb.Append(String.Format("ErrorCode = {0}; ParameterName = {1}; ErrorMessage = {2};{3}", _exception.ErrorCode, _exception.ParameterName, _exception.ErrorMessage, Environment.NewLine));
            }
            return _sb.ToString();
        }
    }
    /// <summary>
    /// Adds no behaviour; it is a separate type for parameter errors, so callers can catch it apart
    /// from other MatchmakingException cases.
    /// </summary>
    public class ParametersException : MatchmakingException
    {
        public ParametersException(IEnumerable<MatchmakingExceptionData> errors)
            : base(errors)
        { }
        public ParametersException(MatchmakingExceptionData error)
            : base(error)
        { }
    }
}
