/*
 * Answers every cover query with one shared NoCover instance, so no attacker or position gets
 * cover.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullCoverSystem : ICoverSystem {

		private static readonly ICover sNoCover = new NoCover();

		/// <summary>
		/// Both overloads ignore the positions and the target alike.
		/// </summary>
		public ICover DetermineCover(IntVector2D attackerPosition, Entity target) {
			return sNoCover;
		}

		public ICover DetermineCover(IntVector2D attackerPosition, IntVector2D targetPosition, Entity target) {
			return sNoCover;
		}

		public ICover GetCoverAtPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction) {
			return sNoCover;
		}

		/// <summary>
		/// Returns a fresh empty list on each call, so a caller adding to it affects no other
		/// caller.
		/// </summary>
		public List<DirectionType> DetermineCoverDirections(IntVector2D source, IntVector2D target) {
			return new List<DirectionType>();
		}

		public ICover GetBestCoverOfEntityPosition(Entity entity) {
			return sNoCover;
		}

	}

}
