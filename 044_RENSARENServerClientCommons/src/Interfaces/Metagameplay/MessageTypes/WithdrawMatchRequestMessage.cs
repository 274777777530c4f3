/*
 * Has no fields, so the one static readonly Instance can serve as every withdraw-match request.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class WithdrawMatchRequestMessage
    {
        public static readonly WithdrawMatchRequestMessage Instance = new WithdrawMatchRequestMessage();
    }
}
