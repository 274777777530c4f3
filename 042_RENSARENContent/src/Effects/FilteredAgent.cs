/*
 * Picks the timeline entities a visual effect acts on, from a VisualActivityParameters object. The
 * static FilterTarget that takes a TargetType chooses one entity or a group, such as the source, a
 * core, the main target, all targets or enemy targets. Some cases then remove given entities or
 * keep only one faction. It drops nulls at the end and logs an error if nothing is left. The
 * static overload that takes a DamageContext hands the choice to parameters.GetAgentsBy. The
 * instance method chooses between the two overloads from its serialized fields.
 */
namespace RENSAREN.Content.Effects
{
	using System.Collections.Generic;
	using System.Linq;
	using Dalvevio.Core.Compatibility.AoT;
	using Dalvevio.Core.Compatibility.Functional;
	using RENSAREN.Core.Compability.Logging;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
	using RENSAREN.UnityCommons.Effects;
	using RENSAREN.UnityCommons.Interfaces.Visualization;

	[System.Serializable]
	public class FilteredAgent
	{
		/// <summary>
		/// Selection used by the instance FilterTarget while UseContext is false.
		/// </summary>
		public TargetType Target;
		public DamageContext Context;
		/// <summary>
		/// When true, Context chooses the entities through GetAgentsBy and Target is ignored.
		/// </summary>
		public bool UseContext;


		public FilteredAgent()
		{
		}
		
		
		/// <summary>
		/// Always returns a new list, possibly empty, never null. A TargetType value with no case
		/// here leaves the list empty and reaches the error log.
		/// </summary>
		public static List<ITimelineEntity> FilterTarget(VisualActivityParameters parameters, TargetType target)
		{
			var result = new List<ITimelineEntity>();
			switch (target)
			{
				case TargetType.Source:
					result.Add(item: parameters.Source);
					break;
				case TargetType.SourceCore:
					result.Add(item: parameters.SourceCore);
					break;
				case TargetType.MainTarget:
					result.Add(item: parameters.MainTarget);
					break;
				case TargetType.AllTargets:
					result.AddRange(collection: parameters.Targets);
					break;
				case TargetType.AllEnemyTargets:
					result.AddRange(collection: parameters.EnemyTargets);
					break;
				case TargetType.AllTargetsWithoutSelf:
					// Except drops Source through the comparer and also collapses repeated
					// entries, so an entity listed twice in Targets appears once.
					result.AddRange(collection: parameters.Targets.Except(second: new[] {parameters.Source}, comparer: new AotCompatibleComparer<ITimelineEntity>()));
					break;
				case TargetType.AllTargetsWithoutSelfWithoutSourceCore:
					result.AddRange(collection: parameters.Targets
						.Except(second: new[] {parameters.Source, parameters.SourceCore}, comparer: new AotCompatibleComparer<ITimelineEntity>()));
					break;
				case TargetType.AllTargetsWithoutSelfWithoutMainTarget:
					result.AddRange(collection: parameters.Targets
						.Except(second: new[] {parameters.Source, parameters.MainTarget}, comparer: new AotCompatibleComparer<ITimelineEntity>()));
					break;
				case TargetType.AllEnemyAirPirates:
					// Keeps only enemies that pass IsFactionAirPirate, i.e. whose FactionID
					// matches the fixed id below.
					result.AddRange(collection: parameters.EnemyTargets.Where(predicate: IsFactionAirPirate));
					break;
				case TargetType.AllEnemyAirPiratesNoShip:
					result.AddRange(collection: parameters.EnemyTargets.Where(predicate: IsFactionAirPirate).Except(second: new[]
					{
						parameters.TargetCore
					}, comparer: new AotCompatibleComparer<ITimelineEntity>()));
					break;
				case TargetType.EnemyCoreFromTargets:
					// SingleOrDefault gives null when no enemy is a core; that null is removed
					// further down. It throws InvalidOperationException when more than one enemy
					// is a core.
					result.Add(item: parameters.EnemyTargets.SingleOrDefault(predicate: t => t.IsCore));
					break;
				case TargetType.AllFriendlyAirPirates:
					// Teammates are looked up by id through the parameter source. Source is
					// excluded with a reference comparison, not with the comparer.
					var teamAgentIds = parameters.VisualActivityParameterSource.GetSourceTeamAgentIds();

					result.AddRange(collection: parameters.GetAgentsById(ids: teamAgentIds).Where(predicate: entity =>
						FilteredAgent.IsFactionAirPirate(t: entity) && entity != parameters.Source));
					break;
				case TargetType.AllFriendlyAirPiratesNoShip:
					var ids = parameters.VisualActivityParameterSource.GetSourceTeamAgentIds();
					
					result.AddRange(collection: parameters.GetAgentsById(ids: ids).Where(predicate: entity =>
							FilteredAgent.IsFactionAirPirate(t: entity) && entity != parameters.Source)
						.Except(second: new[]
						{
							parameters.SourceCore
						}, comparer: new AotCompatibleComparer<ITimelineEntity>()));
					break;
			}

			// Nulls are removed after every case. A null Source or MainTarget, or a missing core,
			// therefore yields an empty list and the error log instead of a null entry.
			result.RemoveAll(match: t => t == null);

			if (result.Count == 0)
			{
				Logger.Error(message: "FilteredAgent: Couldn't find agent of type:{0}", target.ToString());
			}

			return result;
		}

		private static bool IsFactionAirPirate(ITimelineEntity t)
		{
			return t.FactionID == 721898UL;
		}

		public static List<ITimelineEntity> FilterTarget(VisualActivityParameters parameters, DamageContext context)
		{
			// This path skips the null removal and the error log, so callers may get an empty list
			// without any message.
			return parameters.GetAgentsBy(context: context).ToList();
		}

		public List<ITimelineEntity> FilterTarget(VisualActivityParameters parameters)
		{
			// Dispatches on UseContext; Target and Context are never combined.
			return this.UseContext == false ? FilteredAgent.FilterTarget(parameters: parameters, target: this.Target) : FilteredAgent.FilterTarget(parameters: parameters, context: this.Context);
		}
	}
}
