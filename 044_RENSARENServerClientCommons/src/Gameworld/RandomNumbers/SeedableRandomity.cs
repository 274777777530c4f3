/*
 * Adapts an IRandomNumberGenerator to the ARandomity base. Double draws straight from the
 * generator, so re-seeding that generator also controls the values this class produces.
 */
using System;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;

namespace RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public class SeedableRandomity : ARandomity
    {
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public SeedableRandomity(IRandomNumberGenerator randomNumberGenerator)
        {
            mRandomNumberGenerator = randomNumberGenerator;
        }

        public override double Double()
        {
            return mRandomNumberGenerator.GetRandomDouble();
        }
    }
}
