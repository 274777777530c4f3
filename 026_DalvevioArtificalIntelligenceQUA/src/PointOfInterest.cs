/*
 * A point of interest is a thin wrapper whose properties all read and write one Data record, plus
 * the gameworld status values used to compute its age against the current round. The explicit
 * conversion to Data hands out that same record rather than a copy, so changes made through either
 * side are shared. Copy instead builds a new wrapper around a duplicated record.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
	public class PointOfInterest
	{
		public class Data
		{
			public Data() { }

			/// <summary>
			/// Clones Reporters into a new list and, for last-known-position points, the
			/// LastKnownPositionData payload; any other Additional object and all entity references
			/// are shared with the original.
			/// </summary>
			public Data(Data other)
			{
				if(other.Type == PointOfInterestType.LastKnownPosition && other.Additional is LastKnownPositionData)
				{
					var lkpd = (LastKnownPositionData)other.Additional;
					Additional = new LastKnownPositionData{Entity = lkpd.Entity, Type = lkpd.Type, Position = lkpd.Position};
				}
				else
				{
					Additional = other.Additional;
				}

				Position = other.Position;
				Type = other.Type;
				Position = other.Position;
				LastUpdatedTimestamp = other.LastUpdatedTimestamp;
				Reporters = other.Reporters.ToList();
				AssignedAgent = other.AssignedAgent;
				ReferenceEntity = other.ReferenceEntity;
				CreatedTimestamp = other.CreatedTimestamp;
			}

			public List<Entity> Reporters { get; set; } = new List<Entity>();
			public IntVector2D Position { get; set; }
			public PointOfInterestType Type { get; set; }
			public Entity AssignedAgent { get; set; }
			public Entity ReferenceEntity { get; set; }
			public int CreatedTimestamp { get; set; }
			public int LastUpdatedTimestamp { get; set; }
			public object Additional { get; set; }
		}

		[UsedImplicitly]
		public PointOfInterest() { }

		public PointOfInterest(object additional, StatusValueContainer gameworldStatusValues) : this()
		{
			mData = new Data(){Additional = additional};
			mGameworldStatusValues = gameworldStatusValues;
		}

		public static explicit operator Data (PointOfInterest poi)
		{
			return poi.mData;
		}

		public PointOfInterest(Data data, StatusValueContainer gameworldStatusValues)
		{
			mData = data;
			mGameworldStatusValues = gameworldStatusValues;
		}

		public IntVector2D Position
		{
			get => mData.Position;
			set => mData.Position = value;
		}
		public PointOfInterestType Type
		{
			get => mData.Type;
			set => mData.Type = value;
		}
		public List<Entity> Reporters
		{
			get => mData.Reporters;
			set => mData.Reporters = value;
		}
		public Entity AssignedAgent
		{
			get => mData.AssignedAgent;
			set => mData.AssignedAgent = value;
		}
		public Entity ReferenceEntity
		{
			get => mData.ReferenceEntity;
			set => mData.ReferenceEntity = value;
		}
		public int CreatedTimestamp
		{
			get => mData.CreatedTimestamp;
			set => mData.CreatedTimestamp = value;
		}
		public int LastUpdatedTimestamp
		{
			get => mData.LastUpdatedTimestamp;
			set => mData.LastUpdatedTimestamp = value;
		}

		public int GetAge(int round)
		{
			// Age is the number of rounds since the last update: round 12 with
			// LastUpdatedTimestamp 9 gives 3.
			return round - LastUpdatedTimestamp;
		}

		public int GetAge()
		{
			// Uses the gameworld's CurrentRound status value, truncated to int, as the round.
			return GetAge((int)mGameworldStatusValues[RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.GameworldStatusValues.CurrentRound].Value);
		}

		public T GetData<T>()
		{
			// Casts the Additional payload, so asking for a type it does not have throws
			// InvalidCastException, and a null payload yields null for reference types.
			return (T)mData.Additional;
		}

		[NotNull]
		private readonly Data mData;
		[NotNull]
		private readonly StatusValueContainer mGameworldStatusValues;

		public PointOfInterest Copy()
		{
			return new PointOfInterest(new Data(mData), mGameworldStatusValues);
		}
	}
}
