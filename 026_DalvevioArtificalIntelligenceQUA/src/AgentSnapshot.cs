/*
 * Captures combat-relevant values of an agent entity, namely health, movement ranges, accuracy and
 * the range of the currently selected item, and exposes its last known position through a
 * point-of-interest manager. Create builds a snapshot and fills it at once via Update, and Update
 * can be called again to refresh the values from the entity's components. Last-known-position
 * queries go to the manager on each call, so they are not part of the stored values and need the
 * manager to be set.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Math;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
	public class AgentSnapshot : IAgentSnapshot
	{
		[Dalvevio.Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
		public AgentSnapshot() { }

		/// <summary>
		/// Stays null when the snapshot comes from the public constructor or from Copy;
		/// CheckPointOfInterestManagement or SetPointOfInterestManagement must supply it before any
		/// last-known-position query, or that call throws NullReferenceException.
		/// </summary>
		[JetBrains.Annotations.NotNull, Dalvevio.Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
		private IPointOfInterestManagement mPointOfInterestManagement;

		public int Health { get; set; }
		public int MaximumWalkRange { get; set; }
		public int MaximumSprintRange { get; set; }
		public float Accuracy { get; set; }
		public Entity Entity { get; set; }
		public int Range { get; set; }

		private AgentSnapshot(Entity entity, IPointOfInterestManagement pointOfInterestManagement)
		{
			mPointOfInterestManagement = pointOfInterestManagement;

			Entity = entity;
			Update();
		}

		public void CheckPointOfInterestManagement(IPointOfInterestManagement pointOfInterestManagement)
		{
			if(mPointOfInterestManagement == null)
			{
				mPointOfInterestManagement = pointOfInterestManagement;
			}
		}

		public IntVector2D LogicalPosition => Entity.GetAgentGridPosition();

		/// <summary>
		/// Asks the manager for the entity's last known position, optionally limited to the given
		/// types; null types are passed through as they are.
		/// </summary>
		public bool TryGetLastKnownPosition(out PointOfInterest lastKnownPosition, [CanBeNull] LastKnownPositionType[] types = null)
		{
			lastKnownPosition = null;

			lastKnownPosition = mPointOfInterestManagement.GetLastKnownPositionFor(Entity, types);

			return lastKnownPosition != null;
		}

		/// <summary>
		/// Unlike TryGetLastKnownPosition, this property queries without a type filter and throws
		/// when nothing is found.
		/// </summary>
		[NotNull]
		public PointOfInterest LastKnownPosition
		{
			get
			{
				PointOfInterest lastKnownPosition;
				if(!TryGetLastKnownPosition(out lastKnownPosition))
				{
					throw new System.NullReferenceException("AgentSnapshot.LastKnownPosition(): LastKnownPosition is null! Use HasLastKnownPosition or TryGetLastKnownPosition() before accessing it!");
				}

				return lastKnownPosition;
			}
		}

		public bool HasLastKnownPosition(LastKnownPositionType[] types = null)
		{
			PointOfInterest lastKnownPosition;
			return TryGetLastKnownPosition(out lastKnownPosition, types);
		}

		public void Update()
		{
			var statusValues = Entity.GetComponent<StatusValueContainer>();
			var currentSelectedItem = Entity.GetComponent<CurrentSelectedItemComponent>().Entity;

			// Range stays 0 when no item is selected; otherwise the item's Range status value,
			// defaulting to 0, is truncated to int.
			var range = 0;
			if(currentSelectedItem != null)
			{
				range = (int) currentSelectedItem.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Range, 0f);
			}

			// Walk and sprint range both take the maximum of the StandardActions status value, and
			// health is truncated from its float value, so 37.8 becomes 37.
			var maxWalkRange = (int)statusValues[GameLogicIDs.AgentStatusValues.StandardActions].MaxValue;
			var maxSprintRange = (int)statusValues[GameLogicIDs.AgentStatusValues.StandardActions].MaxValue;
			var health = (int)statusValues[GameLogicIDs.AgentStatusValues.Health].Value;
			var accuracy = statusValues[GameLogicIDs.AgentStatusValues.BaseFirearmChanceToHit].Value;

			Range = range;
			MaximumWalkRange = maxWalkRange;
			MaximumSprintRange = maxSprintRange;
			Health = health;
			Accuracy = accuracy;
		}

		/// <summary>
		/// Copies the stored values and shares the same Entity reference; the point-of-interest
		/// manager is not carried over.
		/// </summary>
		public AgentSnapshot Copy()
		{
			return new AgentSnapshot
			{
				Entity = Entity,
				Accuracy = Accuracy,
				Range = Range,
				MaximumWalkRange = MaximumWalkRange,
				Health = Health,
				MaximumSprintRange = MaximumSprintRange
			};
		}

		public static AgentSnapshot Create(Entity entity, IPointOfInterestManagement pointOfInterestManagement)
		{
			return new AgentSnapshot(entity, pointOfInterestManagement);
		}

		public override string ToString()
		{
			PointOfInterest lastKnownPosition;
			var lkPosString = TryGetLastKnownPosition(out lastKnownPosition) ? $"LKP [{lastKnownPosition.Position}] LastSeen/Age: [{lastKnownPosition.LastUpdatedTimestamp}/{lastKnownPosition.GetAge()}]" : "No LKP";

			return $"{GetType().Name} [{Entity}] [{lkPosString}]";
		}

		public void SetPointOfInterestManagement([NotNull] IPointOfInterestManagement pointOfInterestManagement)
		{
			mPointOfInterestManagement = pointOfInterestManagement;
		}
	}
}
