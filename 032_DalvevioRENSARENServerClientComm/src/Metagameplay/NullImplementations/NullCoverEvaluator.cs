/*
 * Reports one shared default CoverType instance for every entity and every enemy, whatever their
 * positions.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullCoverEvaluator : ICoverEvaluator {

		private static readonly CoverType sNullCover = new CoverType();

		public ICoverType EvaluateCover(Entity entity) {
			return sNullCover;
		}

		public ICoverType GetCoverToEnemy(Entity entity, Entity enemy) {
			return sNullCover;
		}

	}

}
