/*
 * Defines the shared base for identifiable, team-specific trigger areas and FriendFoeRelation, a
 * table of team standings indexed by row team and column team. The base class stores a serialized
 * Id and SuspendedOnStart flag and exposes them through IIdentifieableTrigger. CreateDefault
 * builds a table where each team is friendly to itself and hostile to every other team.
 * ExportFromMapConfiguration walks teams in initiative order, sorts each row's column indices into
 * four standing buckets, and combines them with per-team arrays into TeamDefinition records. Its
 * string overload deserializes the relation with JsonFx first.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// An abstract AIdentifieableTriggerTeamSpecificArea sharing some basic elements with all trigger types.
	/// </summary>
	public abstract class AIdentifieableTriggerTeamSpecificArea : TeamSpecificArea, IIdentifieableTrigger
	{
		[UsedImplicitly]
		[SerializeField]
		public string Id;

		[UsedImplicitly]
		[SerializeField]
		public bool SuspendedOnStart;

		protected AIdentifieableTriggerTeamSpecificArea()
		{
			// Starts Id as an empty string instead of null, so a newly constructed instance hands
			// a non-null id to the interface getter.
			Id = string.Empty;
			SuspendedOnStart = false;
		}

		string IIdentifieableTrigger.Id
		{
			get { return Id; }
		}

		bool IIdentifieableTrigger.SuspendedOnStart
		{
			get { return SuspendedOnStart; }
		}
	}

	/// <summary>
	/// Represents the relationship of different teams involved on a specific mission map.
	/// </summary>
	public class FriendFoeRelation
	{
		/// <summary>
		/// Indexed by ally/enemy number and then team number
		/// </summary>
		public TeamStanding[][] Relations { get; private set; }

		public FriendFoeRelation()
		{
			// Starts with an empty jagged array, so Relations is non-null until CreateFromList
			// assigns real rows.
			Relations = new TeamStanding[][] {};
		}

		/// <summary>
		/// Example: count 2 gives rows [Friend, Hostile] and [Hostile, Friend]. A count of 0 or
		/// less yields an empty table.
		/// </summary>
		public static FriendFoeRelation CreateDefault(int count)
		{
			var listOfLists = new List<List<TeamStanding>>();
			for (var row = 0; row < count; row++)
			{
				var rowStandings = new List<TeamStanding>();
				for (var column = 0; column < count; column++)
				{
					rowStandings.Add(row == column ? TeamStanding.Friend : TeamStanding.Hostile);
				}
				listOfLists.Add(rowStandings);
			}

			return CreateFromList(listOfLists);
		}

		public static FriendFoeRelation CreateFromList(IEnumerable<List<TeamStanding>> input)
		{
			// Copies each inner list into its own array. Rows are not checked for equal length or
			// for matching the row count.
			return new FriendFoeRelation() { Relations = input.Select(row => row.ToArray()).ToArray() };
		}

		/// <summary>
		/// Every index in initiativeOrder must be valid for Relations and for each of the four
		/// parallel arrays, or an IndexOutOfRangeException is thrown. Output order follows
		/// initiativeOrder, and a repeated index produces a repeated definition. A team's own index
		/// lands in AlliedTeams whenever its diagonal entry is Friend, as in CreateDefault.
		/// </summary>
		public static TeamDefinition[] ExportFromMapConfiguration(IEnumerable<int> initiativeOrder,
			FriendFoeRelation friendFoeRelation, bool[] aiControl, string[] descriptions, string[] commanders, bool[] authorities)
		{
			var teams = new List<TeamDefinition>();
			foreach (var i in initiativeOrder)
			{
				var classification = CreateTeamStandingDictionary();
				var relationsOfI = friendFoeRelation.Relations[i];
				for (var j = 0; j < relationsOfI.Length; j++)
				{
					var teamStanding = relationsOfI[j];
					// Example: row [Friend, Hostile, Neutral] gives AlliedTeams {0}, HostileTeams
					// {1} and NeutralTeams {2}. A standing that is not one of the four dictionary
					// keys throws KeyNotFoundException.
					classification[teamStanding].Add(j);
				}

				teams.Add(new TeamDefinition
				{
					ID = i,
					AlliedTeams = classification[TeamStanding.Friend].ToArray(),
					HostileTeams = classification[TeamStanding.Hostile].ToArray(),
					NeutralTeams = classification[TeamStanding.Neutral].ToArray(),
					IgnoredTeams = classification[TeamStanding.Ignored].ToArray(),
					AIControlled = aiControl[i],
					Description = descriptions[i],
					DefaultNullCommanderName = commanders[i],
					IsMapAuthority = authorities[i]
				});
			}

			return teams.ToArray();
		}

		public static TeamDefinition[] ExportFromMapConfiguration(IEnumerable<int> initiativeOrder,
			string serializedFriendFoeRelation, bool[] aiControl, string[] descriptions, string[] commanders, bool[] authorities)
		{
			var friendFoeRelation = JsonFxSerializerProvider.Current.Deserialize<FriendFoeRelation>(serializedFriendFoeRelation);
			return ExportFromMapConfiguration(initiativeOrder, friendFoeRelation, aiControl, descriptions, commanders, authorities);
		}

		/// <summary>
		/// A fresh dictionary is built for each team, so the bucket lists are never shared between
		/// exported definitions.
		/// </summary>
		private static Dictionary<TeamStanding, List<int>> CreateTeamStandingDictionary()
		{
			return new Dictionary<TeamStanding, List<int>>
			{
				{ TeamStanding.Friend, new List<int>() },
				{ TeamStanding.Hostile, new List<int>() },
				{ TeamStanding.Neutral, new List<int>() },
				{ TeamStanding.Ignored, new List<int>() }
			};
		}
	}
}
