/*
 * Moves characters to another team when a trigger fires. SwitchTeamCalculation reads the target
 * team and an optional character id from the trigger context, picks the affected entities and a
 * player id, and queues a SwitchTeamCalculationResult. That result later hands the entities to the
 * simulation's MoveToOtherGroup. It then visualizes a controllability update for each of them.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using FullSerializer;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SwitchTeamCalculation : ASourceCalculation
	{
 	   [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            // Returns a new array on every read. Both entries are listed, although an empty
            // CharacterId is accepted and handled below.
            get { return new string[] { ContextEntries.TeamA, ContextEntries.CharacterId }; }
        }

	    [UsedImplicitly]
	    public SwitchTeamCalculation()
		{
			
		}

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var triggerActivityContext = activityContext.SourceWorkspace.TriggerActivityContext;
            // The value is matched against GameplayPropertiesComponent.CharacterId.
            var spawnPointId = triggerActivityContext.GetString(ContextEntries.CharacterId);
	        var teamA = triggerActivityContext.GetNumberAsInt(ContextEntries.TeamA);

            var entitySystem = activityContext.EntitySystem;
            IEnumerable<Entity> entities;
            var source = activityContext.Source;

            // Depends only on the team, so it is the same whichever entities are selected.
            var defaultPlayerFromTeam = GetDefaultPlayerFromTeam(activityContext.GameworldInstance.EnvironmentEntity, teamA);
	        // A non-empty id selects every entity whose gameplay properties carry that
	        // CharacterId. An empty or null id falls back to the source alone.
	        if (!string.IsNullOrEmpty(spawnPointId))
	        {
		        // The query is lazy. It is evaluated only when the result enumerates Entities,
		        // once in ApplyLogicStateChanges and again in CreateVisualizationItem, and each
		        // run matches against the component state at that moment.
		        entities = entitySystem.GetEntitiesWithComponent<GameplayPropertiesComponent>()
			        .Select(entity => new {entity, gameplayProperties = entitySystem.GetComponent<GameplayPropertiesComponent>(entity)})
			        .Where(a => a.gameplayProperties.CharacterId == spawnPointId)
			        .Select(a => a.entity);
	        }
	        else
	        {
		        entities = new[] {source};
	        }
	        
			activityContext.ResultBuilder.AddSourceResult(new SwitchTeamCalculationResult(entities, teamA, defaultPlayerFromTeam));
		}

        private static int GetDefaultPlayerFromTeam(Entity environmentEntity, int teamId)
        {
            var team = environmentEntity.GetComponent<TeamInfoComponent>()[teamId];
            // An AI-controlled team yields int.MaxValue; otherwise the first human player is used.
            // First throws InvalidOperationException if the team has no human players.
            return team.IsAIControlled ? int.MaxValue : team.HumanPlayers.First();
        }
    }

    /// <summary>
    /// Implements ICalculationResult directly with no single Target, because it can affect any
    /// number of entities.
    /// </summary>
    public class SwitchTeamCalculationResult : ICalculationResult
    {
        public IEnumerable<Entity> Entities { get; }
        public int TeamId { get; }
        public int PlayerThatTriggeredSwitch { get; }

        public SwitchTeamCalculationResult(IEnumerable<Entity> entities, int teamId, int playerThatTriggeredSwitch)
        {
            Entities = entities;
            TeamId = teamId;
            PlayerThatTriggeredSwitch = playerThatTriggeredSwitch;
        }

	    public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
	    {
		    // The team is looked up again by id when the result is applied.
		    var team = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>()[TeamId];
	        gameworldInstance.Simulation.MoveToOtherGroup(Entities, team, PlayerThatTriggeredSwitch);
			return LogicStateResult.Continue;
		}
    
	    public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
	    {
			var result = new VisualizationQueue("");
		    // One controllability update per entity, in enumeration order. No matching entities
		    // gives an empty queue.
		    foreach (var entity in Entities)
		    {
			    result.Enqueue(visualizationItemFactory.CreateUpdateCharacterControllableByPlayerVisualizationItem(entity));
		    }
		    return result;
	    }
    }
}
