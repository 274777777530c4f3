/*
 * Maps a chance value onto a chance-for-success step loaded from a composite. The constructor
 * sorts the steps once by MinChanceToHit from highest to lowest. Because of that order, a
 * first-match search yields the step with the largest threshold that is not above the input.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class ChanceForSuccessData : IChanceForSuccessData
    {
        private readonly ChanceForSuccessStepDefinition[] mChanceForSuccessSteps;

        public ChanceForSuccessData(IComposite data)
        {
            mChanceForSuccessSteps = data.GetComponents<ChanceForSuccessStepDefinition>()
                                         .OrderByDescending(d => d.MinChanceToHit)
                                         .ToArray();
        }

        public ChanceForSuccessStepDefinition GetStepFor(float chanceToHit)
        {
            try
            {
                // Example: with thresholds 0.8, 0.5 and 0.2, a chanceToHit of 0.6 gives the 0.5
                // step, while 0.1 matches none and returns null.
                return mChanceForSuccessSteps.FirstOrDefault(step => chanceToHit >= step.MinChanceToHit);
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidOperationException(string.Format("Couldn't find a definition for Chance To Hit {0}", chanceToHit), e);
            }
        }

        public ChanceForSuccessStepDefinition GetForChanceForSuccess(float chanceForSuccess)
        {
            // Re-sorts by ChanceForSuccess on every call, then picks the highest ChanceForSuccess
            // not above the input, or null when the input is below all of them.
            return mChanceForSuccessSteps.OrderByDescending(s => s.ChanceForSuccess)
                                         .FirstOrDefault(step => chanceForSuccess >= step.ChanceForSuccess);
        }
    }
}
