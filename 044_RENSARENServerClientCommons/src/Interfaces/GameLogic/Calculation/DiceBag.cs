/*
 * Rolls a pool of dice and counts how many rolls reach a success threshold.
 */
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation
{
    public static class DiceBag
    {
        #region Methods

        public static int RollDiceForSuccesses(IRandomity randomity, int dicePool, int numberOfDiceSides, int successThreshold)
        {
            var successes = 0;

            for (var current = 0; current < dicePool; current++)
            {
                // With threshold 5, rolls of 2, 5 and 6 count 2 successes; a pool of zero or less
                // returns 0 without rolling.
                var random = randomity.Integer(1, numberOfDiceSides + 1);

                if (random >= successThreshold)
                {
                    successes++;
                }
            }

            return successes;
        }

        #endregion Methods
    }
}
