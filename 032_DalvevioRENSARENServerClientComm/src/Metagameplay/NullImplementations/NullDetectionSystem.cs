/*
 * Turns detection off: the turn phase hooks do nothing and perception updates report
 * PerceptionResult.Empty. No entity is detected, and no entity appears in a team's field of view.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullDetectionSystem : IDetectionSystem {

		public void PrepareStartTurn(StartTurnEvent @event) { }

		public void StartTurn(StartTurnEvent @event) { }

		public void ContinueTurn(ContinueTurnEvent @event) { }

		public void EndTurn(EndTurnEvent @event) { }

		public PerceptionResult UpdatePerception(Entity entity) {
			return PerceptionResult.Empty;
		}

		public PerceptionResult UpdateAllEntities() {
			return PerceptionResult.Empty;
		}

		/// <summary>
		/// Builds a new result object on each call that holds an empty perception result.
		/// </summary>
		public DetectionSystem.DetectionEntityMovedResult OnEntityMoved(Entity entity) {
			return new DetectionSystem.DetectionEntityMovedResult { Result = PerceptionResult.Empty };
		}

		/// <summary>
		/// This is the one permissive answer: every line of sight counts as inside the active
		/// detection angle. The side-stepping and left-or-right checks below answer false.
		/// </summary>
		public bool IsInActiveDetectionAngle(Entity sourceEntity, ILineOfSightResult lineOfSightResult) {
			return true;
		}

		public bool DetectsEntityWithSideSteppingAndMaxViewRange(Entity source, Entity target) {
			return false;
		}

		public bool IsLeftOrRightOfPosition(Entity SourceEntity, IntVector2D position) {
			return false;
		}

		/// <summary>
		/// Returns a new empty set on each call.
		/// </summary>
		public HashSet<Entity> GetTeamFieldOfView(Entity source) {
			return new HashSet<Entity>();
		}

	}

}
