/*
 * Exception that bundles several failures into one. The inner exceptions are copied into an array
 * at construction. Both Message and ToString render the base message, a blank line, then one
 * numbered line per inner exception. They differ only in whether each inner exception contributes
 * its Message or its full ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENSAREN.Client.Mission
{
    public class DisposeMissionResourceException : Exception
    {
        private readonly Exception[] mInnerExceptions;

        public override string Message => BuildStringIncludingInnerExceptions(innerException => innerException.Message);

        public DisposeMissionResourceException(IEnumerable<Exception> innerExceptions)
            : this("At least one mission resource had an error while disposing.", innerExceptions)
        {
        }

        public DisposeMissionResourceException(string message, IEnumerable<Exception> innerExceptions)
            : base(message)
        {
            // ToArray takes a copy, so later changes to the passed sequence do not alter the
            // stored failures.
            mInnerExceptions = innerExceptions.ToArray();
        }

        public override string ToString()
        {
            return BuildStringIncludingInnerExceptions(innerException => innerException.ToString());
        }

        private string BuildStringIncludingInnerExceptions(Func<Exception, string> converter)
        {
            var stringBuilder = new StringBuilder();
            // Uses base.Message because Message is overridden to call this method, and reading it
            // here would recurse without end.
            stringBuilder.AppendLine(base.Message);
            stringBuilder.AppendLine();

            for (var i = 0; i < mInnerExceptions.Length; ++i)
            {
                // Numbering starts at zero: two failures give lines tagged "#0" and "#1".
                stringBuilder.AppendLine($"--> (Inner Exception #{i}) {converter(mInnerExceptions[i])}");
            }

            return stringBuilder.ToString();
        }
    }
}
