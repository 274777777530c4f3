/*
 * A stateless request type; since no fields exist to differ, callers can reuse the single static
 * readonly Instance instead of allocating new ones.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RequestAetherShellsFromChargeMessage
    {
        public static readonly RequestAetherShellsFromChargeMessage Instance = new RequestAetherShellsFromChargeMessage();
    }
}
