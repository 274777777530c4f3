/*
 * Defines an exception for command processing that adds no members and passes each message, inner
 * exception or serialization data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace RENSAREN.Core.Compability.CommandProcessing
{
    public class CommandException : Exception
    {
        public CommandException()
        {
        }

        public CommandException(string message)
            : base(message)
        {
        }

        public CommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when an instance is rebuilt from serialized data.
        /// </summary>
        protected CommandException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
