/*
 * Computes what entities perceive, both per entity and for all entities, reacts to entity
 * movement, and answers line-of-sight and field-of-view questions.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.DetectionSystem;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public interface IDetectionSystem : IEventSystemInterest, ITurnPhaseListener
	{
		/// <summary>
		/// UpdatePerception and UpdateAllEntities both return a PerceptionResult; they differ in
		/// whether one entity or all entities are updated.
		/// </summary>
		PerceptionResult UpdatePerception(Entity entity);
		PerceptionResult UpdateAllEntities();

		/// <summary>
		/// Movement gets its own result type, DetectionEntityMovedResult, separate from a general
		/// perception update.
		/// </summary>
		DetectionEntityMovedResult OnEntityMoved(Entity entity);

		/// <summary>
		/// Takes a line-of-sight result computed elsewhere and adds the source entity's detection
		/// angle check on top of it.
		/// </summary>
		bool IsInActiveDetectionAngle(Entity sourceEntity, ILineOfSightResult lineOfSightResult);

		bool DetectsEntityWithSideSteppingAndMaxViewRange(Entity source, Entity target);
		bool IsLeftOrRightOfPosition(Entity SourceEntity, IntVector2D position);
		/// <summary>
		/// Returns a set, so each entity appears at most once however many team members see it.
		/// </summary>
		HashSet<Entity> GetTeamFieldOfView(Entity source);
	}
}
