/*
 * Keeps a team's points of interest as PointOfInterest wrappers, mirrored against the data
 * component's list of PointOfInterest.Data, so every add and clear changes both lists. Queries
 * take an optional predicate, where null matches everything, and filter by exact position,
 * circular area, reporter or assignment. The closest lookups sort by squared distance and reject a
 * hit beyond maxDistance. Every clear method ends in ClearPointOfInterest, and reads go through
 * PointsOfInterest, which hands out a copy.
 */
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	public class PointOfInterestManagement : IPointOfInterestManagement
	{
		private readonly IAreaCalculator mAreaCalculator;
		private readonly AITeamPointsOfInterestDataComponent mPointsOfInterestDataComponent;
		private readonly List<PointOfInterest> mPointsOfInterest;

		public PointOfInterestManagement(IAreaCalculator areaCalculator, StatusValueContainer gamewoldStatusValues, AITeamPointsOfInterestDataComponent pointsOfInterestDataComponent)
		{
			mAreaCalculator = areaCalculator;
			mPointsOfInterestDataComponent = pointsOfInterestDataComponent;
			GamewoldStatusValues = gamewoldStatusValues;
			// The wrappers are built once from the component's data, and each one shares the same
			// status value container.
			mPointsOfInterest = new List<PointOfInterest>(pointsOfInterestDataComponent.PointsOfInterest.Count);

			foreach(var data in pointsOfInterestDataComponent.PointsOfInterest)
			{
				mPointsOfInterest.Add(new PointOfInterest(data, gamewoldStatusValues));
			}
		}

		/// <summary>
		/// Returns a new list on every call, so adding to or removing from the result does not
		/// change what is stored.
		/// </summary>
		public List<PointOfInterest> PointsOfInterest { get { return mPointsOfInterest.ToList(); } }
		public StatusValueContainer GamewoldStatusValues { get; }

		public PointOfInterest GetPointOfInterestAtPosition(IntVector2D position, Func<PointOfInterest, bool> predicate = null)
		{
			// When several points share a position, the first one in stored order is returned.
			return PointsOfInterest.FirstOrDefault(a => (predicate?.Invoke(a) ?? true) && a.Position == position);
		}

		public List<PointOfInterest> GetPointsOfInterestAtPosition(IntVector2D position, int range, Func<PointOfInterest, bool> predicate = null)
		{
			var area = mAreaCalculator.CalculateCircularArea(position, range);
			return PointsOfInterest.Where(a => (predicate?.Invoke(a) ?? true) && area.Contains(a.Position)).ToList();
		}

		public PointOfInterest GetClosestPointOfInterest(IntVector2D position, float maxDistance, Func<PointOfInterest, bool> predicate = null)
		{
			return ClosestInner(position, maxDistance, predicate, a => true);
		}

		/// <summary>
		/// Same as GetClosestPointOfInterest, but only points whose Reporters list contains the
		/// agent are considered.
		/// </summary>
		public PointOfInterest GetClosestPointOfInterestForReporter(IntVector2D position, float maxDistance, Entity agent, Func<PointOfInterest, bool> predicate = null)
		{
			return ClosestInner(position, maxDistance, predicate, a => a.Reporters.Contains(agent));
		}

		public PointOfInterest GetClosestPointOfInterestForAssignee(IntVector2D position, float maxDistance, Entity agent, Func<PointOfInterest, bool> predicate = null)
		{
			return ClosestInner(position, maxDistance, predicate, a => a.AssignedAgent == agent);
		}

		public PointOfInterest GetClosestPointOfInterestFree(IntVector2D position, float maxDistance, Func<PointOfInterest, bool> predicate = null)
		{
			return ClosestInner(position, maxDistance, predicate, a => a.AssignedAgent == null);
		}

		public PointOfInterest GetFreePointOfInterestWhereClosestReporter(Entity agent, float maxDistance, Func<PointOfInterest, bool> predicate)
		{
			// Returns the nearest qualifying point, or null when none qualifies.
			return GetFreePointsOfInterestWhereClosestReporter(agent, maxDistance, predicate).FirstOrDefault();
		}

		public List<PointOfInterest> GetFreePointsOfInterestWhereClosestReporter(Entity agent, float maxDistance, Func<PointOfInterest, bool> predicate)
		{

			// Keeps unassigned points this agent reported, then drops any point where another
			// reporter is strictly nearer. A tie keeps the point: with the agent at squared
			// distance 9 and another reporter also at 9 the point stays, but a reporter at 4
			// removes it. The rest are sorted nearest first.
			return PointsOfInterest
					.Where(a => a.AssignedAgent == null && a.Reporters.Contains(agent))
					.ToArray()
					.Where(poi =>
					{
						var distanceFromAgent = agent.GetAgentGridPosition().DistanceToSquared(poi.Position);
						return (predicate == null || predicate(poi)) && poi.Reporters.Where(a => a != agent).All(a => a.GetAgentGridPosition().DistanceToSquared(poi.Position) >= distanceFromAgent);
					})
					.OrderBy(a => a.Position.DistanceToSquared(agent.GetAgentGridPosition()))
					.ToList();
		}

		public void ClearPointOfInterest(PointOfInterest pointOfInterest)
		{
			if (pointOfInterest == null)
			{
				return;
			}

			// The data entry is removed only if the wrapper was actually stored, so clearing a
			// point twice, or clearing one that was never added, leaves the component untouched.
			if (mPointsOfInterest.Remove(pointOfInterest))
			{
				mPointsOfInterestDataComponent.PointsOfInterest.Remove((PointOfInterest.Data) pointOfInterest);
			}
		}

		public void ClearPointsOfInterest(List<PointOfInterest> pointsOfInterestAtPosition)
		{
			// The caller's list is walked, not mPointsOfInterest, so removing entries from the
			// stored list does not disturb this loop.
			pointsOfInterestAtPosition.Apply(ClearPointOfInterest);
		}

		public void ClearPointsOfInterest(params PointOfInterest[] pointsOfInterest)
		{
			ClearPointsOfInterest(pointsOfInterest.ToList());
		}

		public void ClearPointsOfInterestAtPosition(IntVector2D position, int range, Func<PointOfInterest, bool> predicate = null)
		{
			var pois = GetPointsOfInterestAtPosition(position, range, predicate);
			ClearPointsOfInterest(pois);
		}

		public void ClearPointOfInterestAtPosition(IntVector2D position, Func<PointOfInterest, bool> predicate = null)
		{
			var poi = GetPointOfInterestAtPosition(position, predicate);
			ClearPointOfInterest(poi);
		}

		public void ClearPointsOInterestOlderThan(int currentTime, int maxAge)
		{
			// ToArray collects the old points before any removal, because removing from
			// mPointsOfInterest while enumerating it would throw InvalidOperationException. A
			// point whose age equals maxAge is kept.
			var old = mPointsOfInterest.Where(a => a.GetAge(currentTime) > maxAge).ToArray();
			if (old.Any())
			{
				old.Apply(ClearPointOfInterest);
			}
		}

		public void AddPointOfInterest(PointOfInterest pointOfInterest)
		{
			// A point that is already present is ignored, so its data is never added to the
			// component twice.
			if (!mPointsOfInterest.Contains(pointOfInterest))
			{
				mPointsOfInterest.Add(pointOfInterest);
				mPointsOfInterestDataComponent.PointsOfInterest.Add((PointOfInterest.Data) pointOfInterest);
			}
		}

		public PointOfInterest AddPointOfInterest(IEnumerable<Entity> reporters, IntVector2D position, PointOfInterestType typeOfPoI, int lastProcessedRound, object data, Entity referenceEntity, StatusValueContainer gameworldStatusValues)
		{
			// The creation and update timestamps both start at the given round, and the reporters
			// are copied into a new list.
			var poi = new PointOfInterest(data, gameworldStatusValues)
			{
				Type = typeOfPoI,
				CreatedTimestamp = lastProcessedRound,
				LastUpdatedTimestamp = lastProcessedRound,
				Position = position,
				ReferenceEntity = referenceEntity,
				Reporters = reporters.ToList()
			};

			AddPointOfInterest(poi);
			return poi;
		}

		private PointOfInterest ClosestInner(IntVector2D position, float maxDistance, Func<PointOfInterest, bool> predicate, Func<PointOfInterest, bool> innerPredicate)
		{
			var result = PointsOfInterest.Where(a =>
				(predicate?.Invoke(a) ?? true) && innerPredicate(a))
				.OrderBy(a => a.Position.DistanceToSquared(position));

			// When the list is empty the result is null. Only the nearest match is tested against
			// the limit: with maxDistance 3 a squared distance of 8 is accepted, but 10 gives null
			// even if another match exists.
			var poi = mPointsOfInterest.Count > 0 ? result.FirstOrDefault() : null;
			if (poi != null && poi.Position.DistanceToSquared(position) > (maxDistance * maxDistance))
			{
				poi = null;
			}

			return poi;
		}
	}
}
