/*
 * Has no fields; the static readonly Instance is one reusable match request object.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RequestMatchMessage
    {
        public static readonly RequestMatchMessage Instance = new RequestMatchMessage();
    }
}
