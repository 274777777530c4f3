/*
 * Declares an operation that redeems charges and returns the resulting shell ids.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IAetherShellChargeProcessorService
    {
        IEnumerable<ulong> RedeemCharges();
    }
}
