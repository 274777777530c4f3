/*
 * Extension helpers that keep one LastKnownPosition point of interest per tracked entity, with a
 * LastKnownPositionData payload holding the entity, position and type. A type filter that is null
 * or empty means all four types, Lost included. RemoveReporter takes a reporter off every point's
 * Reporters.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	public static partial class PointOfInterestManagementExtensions
	{
		public static PointOfInterest GetLastKnownPositionFor(this IPointOfInterestManagement self, Entity entity, LastKnownPositionType[] types = null)
		{
			if (types == null || types.IsEmpty())
			{
				types = sAllLastKnownPositionTypes;
			}
			try
			{
				// SingleOrDefault throws InvalidOperationException when an entity has more than
				// one matching point. The catch block rethrows it unchanged.
				return self.PointsOfInterest.SingleOrDefault(a =>
				{
					if (a.Type != PointOfInterestType.LastKnownPosition)
					{
						return false;
					}
					var data = a.GetData<LastKnownPositionData>();
					return data.Entity == entity && types.Contains(data.Type);
				});
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Keeps one last known position per entity: an existing one is moved to the new position,
		/// type, time and reporters, otherwise a new LastKnownPosition point is added.
		/// </summary>
		public static PointOfInterest SetLastKnownPositionFor(this IPointOfInterestManagement self, Entity entity, IntVector2D position, LastKnownPositionType type, int timeStamp, params Entity[] reporters)
		{
			// The lookup uses every type, so an entity whose point is marked Lost gets that point
			// updated instead of a second one being added.
			var lastKnownPosition = self.GetLastKnownPositionFor(entity);
			if (lastKnownPosition == null)
			{
				// The tracked entity also becomes the new point's ReferenceEntity.
				return self.AddPointOfInterest(reporters, position, PointOfInterestType.LastKnownPosition, timeStamp,
					new LastKnownPositionData { Entity = entity, Position = position, Type = type }, entity, self.GamewoldStatusValues);
			}
			// The point's own Position and the payload's Position are set together so that they
			// agree. CreatedTimestamp keeps its first value.
			var data = lastKnownPosition.GetData<LastKnownPositionData>();
			data.Position = position;
			data.Type = type;
			lastKnownPosition.Position = position;
			lastKnownPosition.LastUpdatedTimestamp = timeStamp;
			// The given reporters replace the earlier ones; they are not merged.
			lastKnownPosition.Reporters = reporters.ToList();
			return lastKnownPosition;
		}

		public static void SetLastKnownPositionFor(this IPointOfInterestManagement self, Entity entity, IAIAgent reporter, int timeStamp)
		{
			// Records the entity's current grid position as Visible, with the one agent as its
			// only reporter.
			self.SetLastKnownPositionFor(entity, entity.GetAgentGridPosition(), LastKnownPositionType.Visible, timeStamp, reporter.Entity);
		}

		public static void RemoveReporter(this IPointOfInterestManagement self, Entity reporter)
		{
			// Points stay in place even when this leaves them with no reporters.
			self.PointsOfInterest.Apply(a => a.Reporters.Remove(reporter));
		}

		/// <summary>
		/// The same types as sAllLastKnownPositionTypes, without Lost.
		/// </summary>
		public static readonly LastKnownPositionType[] sInvestigatableLastKnownPositionTypes = new[]
		{
			LastKnownPositionType.LastSeen,
			LastKnownPositionType.Suspected,
			LastKnownPositionType.Visible
		};

		public static readonly LastKnownPositionType[] sAllLastKnownPositionTypes = new[]
		{
			LastKnownPositionType.LastSeen,
			LastKnownPositionType.Suspected,
			LastKnownPositionType.Visible,
			LastKnownPositionType.Lost
		};
	}
}
