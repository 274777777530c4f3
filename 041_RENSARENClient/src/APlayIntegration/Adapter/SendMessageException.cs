/*
 * An exception that carries a MessageResponse along with its message, so code that catches it can
 * inspect the response.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.Client.APlayIntegration.Adapter
{
    public class SendMessageException : Exception
    {
        /// <summary>
        /// Set only by the constructor, which does not check it for null.
        /// </summary>
        public MessageResponse Response { get; private set; }

        public SendMessageException(string message, MessageResponse response) : base(message)
        {
            Response = response;
        }
    }
}
