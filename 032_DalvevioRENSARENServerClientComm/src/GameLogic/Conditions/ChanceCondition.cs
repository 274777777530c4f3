/*
 * Random test for both activity and entity parameters, drawing from the parameters' own random
 * generator.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class ChanceCondition
		: ISourceCondition, IEntityCondition
	{
		public bool IsFulfilledBy(ActivityParameters testee)
		{
			// The draw modulo 100 lies in 0 to 99 and passes when it is at most Chance. The
			// default of 50 therefore passes for 51 of the 100 values, and any Chance of 99 or
			// more always passes.
			var randomNumber = testee.RandomNumberGenerator.GetRandomUnsignedInt() % 100;
			if (randomNumber <= Chance)
				return true;
			return false;
		}

		public bool IsFulfilledBy(EntityCalculationParameters testee)
		{
			var randomNumber = testee.RandomNumberGenerator.GetRandomUnsignedInt() % 100;
			if (randomNumber <= Chance)
				return true;
			return false;
		}

		public int Chance = 50;
	}
}
