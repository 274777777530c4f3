/*
 * Abstract damage quality whose subclasses supply the damage roll and its visualization, with a
 * shared dice helper that counts random rolls meeting a success threshold.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
	public abstract class ADamageQuality : IDamageQuality
	{
		public abstract IVisualizationItem CreateVisualizationItem(Entity target,
			IVisualizationItemFactory visualizationItemFactory);

		public abstract int GetDamage(SourceCalculationWorkspace sourceCalculationWorkspace, int modificator,
			IRandomNumberGenerator randomNumberGenerator, float successThreshold);

		/// <summary>
		/// Defaults to non-critical; subclasses override it.
		/// </summary>
		public virtual bool IsCritical
		{
			get { return false; }
		}

		/// <summary>
		/// Rolls one random double per die and counts those at or above the threshold; 3 dice
		/// rolling 0.7, 0.2 and 0.9 against 0.6 give 2 successes. Zero or negative dice yield 0.
		/// </summary>
		protected int Successes(int dice, IRandomNumberGenerator rng, float successThreshold)
		{
			var successCounter = 0;
			while (dice-- > 0)
			{
				if (rng.GetRandomDouble() >= successThreshold)
					successCounter++;
			}

			return successCounter;
		}
	}
}
