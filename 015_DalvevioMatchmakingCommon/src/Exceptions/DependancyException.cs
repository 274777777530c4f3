/*
 * Exception that carries a list of dependency errors and adds, for each one, its ParameterRef and
 * the invalid values to the standard exception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Matchmaking.Common.Model;

namespace Dalvevio.Matchmaking.Common.Exceptions
{
    public class DependancyException : MatchmakingBaseException
    {
        public DependancyExceptionDataContainer Container { get; set; }
        public DependancyException(IEnumerable<DependancyExceptionData> errors)
        {
            this.Container = new DependancyExceptionDataContainer(errors);
        }
        public DependancyException(DependancyExceptionDataContainer errors)
        {
            this.Container = errors;
        }
        /// <summary>
        /// Each error adds a line break, then "ParameterRef: x;", then a new line listing its
        /// invalid values, each followed by ", ".
        /// </summary>
        public override string ToString()
        {
            var _sb = new StringBuilder();
            foreach (var _exception in Container.Errors)
            {
                _sb.Append(Environment.NewLine);
                _sb.Append(String.Format("ParameterRef: {0};", _exception.ParameterRef, Environment.NewLine));
                _sb.Append(Environment.NewLine + " ParameterInvalidValues: ");
                foreach (var parameterInvalidValue in _exception.ParameterInvalidValues)
                {
                    _sb.Append(String.Format("{0}, ", parameterInvalidValue));
                }
            }
            // base.ToString() supplies the type, message and stack trace, and the dependency
            // details are appended after it.
            return base.ToString() + _sb;
        }
    }
}
