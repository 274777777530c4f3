/*
 * Spawns a character from TemplateId into the team of the activity's source. ApplyTo reads the
 * source's TeamComponent and passes the template and team id to the base class helper
 * AddCharacterSpawnInfoToCalculationResult. The result class, when applied, chooses a spawn group
 * from its target's CharacterSpawnInfoComponent, spawns the agent with the tag "Summoned", and
 * queues a move into cover for the new entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	/// <summary>
	/// a calculation that will spawn an agent into the spawngroup of the team 
	/// that belongs to the source
	/// </summary>
	public class SpawnIntoSourceTeamCalculation : ASpawnCalculation
	{
		#region Logic Calculation

		public int TemplateId { get; set; }

		[UsedImplicitly]
		public SpawnIntoSourceTeamCalculation()
		{
		}


		public override void ApplyTo(ActivityParameters activityContext)
		{
			// Requires a source that has a TeamComponent, because Team.ID is read from it.
			var teamComponent = activityContext.EntitySystem.GetComponent<TeamComponent>(activityContext.Source);

			AddCharacterSpawnInfoToCalculationResult(activityContext, TemplateId, teamComponent.Team.ID);
		}

		#endregion

	}

	public class SpawnIntoSourceTeamCalculationResult : ACalculationResult
	{
		#region private fields

		private readonly CharacterSpawnInfo mCharacterSpawnInfo;
		private readonly ITriggerActivityContext mTriggerActivityContext;

		#endregion

		#region constructor

		public SpawnIntoSourceTeamCalculationResult(Entity source, CharacterSpawnInfo characterSpawnInfo, ITriggerActivityContext triggerActivityContext)
			: base(source)
		{
			mCharacterSpawnInfo = characterSpawnInfo;
			mTriggerActivityContext = triggerActivityContext;
		}

		#endregion

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// Starts as Continue, whether or not the spawn succeeds.
			var logicResult = new LogicStateResult
			{
				Result = ControlFlowResult.Continue
			};

			var spawnGroupId = TryGetSpawngroupFromSource(entitySystem);
			var teamInfo = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();

			// The trigger activity context captured at construction is passed along to the spawn.
			var logicSpawnResult = gameworldInstance.EntityService.SpawnAgent(spawnGroupId, mCharacterSpawnInfo, "Summoned",mTriggerActivityContext);
			
			// A move into cover is queued only when the spawn returned a result.
			if (logicSpawnResult != null)
			{
				logicResult.AddQueued(new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MoveIntoCoverCalculationResult(logicSpawnResult.Entity));
			}
			return logicResult;
		}

		/// <summary>
		/// The spawn group comes from the target entity's CharacterSpawnInfoComponent. If the
		/// target has none, SpawnGroupId -100 is returned instead.
		/// </summary>
		private SpawnGroupId TryGetSpawngroupFromSource(EntitySystem entitySystem)
		{
			CharacterSpawnInfoComponent spawnInfoComponent;
			if(!entitySystem.TryGetComponent(Target, out spawnInfoComponent))
			{
				return new SpawnGroupId(-100);
			}
			return spawnInfoComponent.SpawnGroupId;
		}
	}
}
