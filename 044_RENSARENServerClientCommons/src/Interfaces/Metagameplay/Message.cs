/*
 * Defines a message holding arbitrary content and a response carrying a status code plus optional
 * data.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class Message
    {
        public object Content
        {
            get;
            set;
        }
    }

    public class MessageResponse
    {
        public enum StatusCodes
        {
            OK,
            Error,
            MessageUnknown,
            MessageMissing
        }

        /// <summary>
        /// Shortcut for an OK response, with data left null when the reply has no payload.
        /// </summary>
        public static MessageResponse CreateSuccessfulResponse(object data = null)
        {
            return new MessageResponse(MessageResponse.StatusCodes.OK, data);
        }

        public StatusCodes Status
        {
            get;
            private set;
        }

        public object Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Leaves Status at its default value 0, which is OK as the first enum member, and Data
        /// null, because the private setters are assigned only by the other constructor.
        /// </summary>
        public MessageResponse()
        {
        }

        public MessageResponse(StatusCodes status, object data = null)
        {
            Status = status;
            Data = data;
        }
    }
}
