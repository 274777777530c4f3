/*
 * Declares computing how many charges were generated since a given start time.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IChargeCalculator
    {
        GeneratedChargeResult GetNumberOfChargesSince(DateTime generationPeriodStart);
    }
}
