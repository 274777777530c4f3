/*
 * Runs a team commander that keeps squads guarding and escalates once the team is alarmed, keeping
 * its counters and the id of the area under attack in a runtime data component that the
 * constructor reads back. SetTeamToAlarmedState sets the alarm, picks the area under attack,
 * orders squads to defend and sends those at that area to attack. While alarmed, OnUpdate commits
 * more squads, calls once for reinforcements, and four updates later raises the gameworld alarm
 * level and sends an idle squad to attack.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using System;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class CompoundCommander : AnAgentAITeamCommander
	{
		#region Fields

		private readonly CompoundCommanderRuntimeDataComponent mRuntimeData;
		private AreaOfInterestWrapper mAreaUnderAttack;
		#endregion

		#region Properties

		/// <summary>
		/// Setting it also writes the area's trigger id, or null, into the runtime data, which the
		/// constructor reads back, so assign through this property rather than the field.
		/// </summary>
		private AreaOfInterestWrapper AreaUnderAttack
		{
			get { return mAreaUnderAttack; }
			set
			{
				mAreaUnderAttack = value;
				mRuntimeData.AreaUnderAttack = value?.RuntimeAreaOfInterestTrigger.Id;
			}
		}
		#endregion

		#region Constructors

		public CompoundCommander(IAIAgent aiAgent, IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) :
			base(aiAgent, aiTeam, gameworldInstance, randomNumberGenerator)
		{
			mRuntimeData = GetRuntimeData<CompoundCommanderRuntimeDataComponent>();
			mAreaUnderAttack = GetAreaById(mRuntimeData.AreaUnderAttack);
		}

		#endregion

		#region Methods

		public override void OnCommandAssumed()
		{
		}

		protected override void OnFirstUpdate()
		{
			foreach (var squad in AITeam.GetSquads().Where(squad => squad.Any()))
			{
				var areaOfInterest = this.GetClosestAreaOfInterest(squad);
				squad.Guard(areaOfInterest);
			}
		}

		protected override void OnUpdate(int currentRound)
		{
			if (mRuntimeData.Alarm)
			{
				mRuntimeData.AlarmTick++;
				// busyCount counts agents, not squads: attacking squads of 2 and 1 agents give 3,
				// which is above 2, so no further squad is committed this update.
				var busyCount = AITeam.GetSquads(false).Where(squad => squad.CurrentCommand.CommandType == AISquadCommandType.Attack).Sum(a => a.Count());
				if (busyCount <= 2)
				{
					// If every non-empty squad is already attacking, this list is empty and no
					// squad is sent.
					var squads = AITeam.GetSquads(false).Where(a => a.Any()).ToList().Where(a => a.CurrentCommand.CommandType != AISquadCommandType.Attack).ToList();

					if (squads.Count > 0)
					{
						var squad = RandomNumberGenerator.SelectRandomItem(squads);
						AreaUnderAttack = this.GetClosestAreaOfInterestForLastKnownPosition(AITeam.AITeamMemory.KnownEnemySnapshots.FirstOrDefault());
						squad.Attack(AreaUnderAttack, 0.5f);
						this.GameworldInstance.VisualizationItemFactory.StartConversation(CommandingAgent.Entity, null, "[level]/Commander/Custom", $"{squad.SquadID} Squad engage {AreaUnderAttack.RuntimeAreaOfInterestTrigger.Id}. Shoot to kill!");
						mRuntimeData.IdleTurns = 0;
					}
				}

				// Reinforcements are called once, as ReinforcementsTick leaves 0 here and never
				// returns to it; with no deaths the check first passes on the eleventh alarmed
				// update, when AlarmTick reaches 11.
				if (mRuntimeData.AlarmTick + mRuntimeData.MinionsDied > 10 && mRuntimeData.ReinforcementsTick == 0)
				{
					this.GameworldInstance.VisualizationItemFactory.StartConversation(CommandingAgent.Entity, null, "[level]/Commander/CallForReinforcements");
					mRuntimeData.ReinforcementsTick = 1;
					mRuntimeData.IdleTurns = 0;
				}
			}
			else
			{
				// The counter runs 1, 2, 3 and the check fires on the next update, so without an
				// alarm the status check is heard every fourth update.
				if (mRuntimeData.IdleTurns > 2)
				{
					this.GameworldInstance.VisualizationItemFactory.StartConversation(CommandingAgent.Entity, null, "[level]/Commander/CheckStatus");
					mRuntimeData.IdleTurns = 0;
				}
				else
				{
					mRuntimeData.IdleTurns++;
				}

			}

			// Runs whether or not Alarm is set; the call above sets 1 and this block raises it to
			// 2 in the same update, so it exceeds 5 four updates later, and the final -1 stops
			// both this block and a second call.
			if (mRuntimeData.ReinforcementsTick > 0)
			{
				mRuntimeData.ReinforcementsTick++;
				if (mRuntimeData.ReinforcementsTick > 5)
				{
					StatusValueModification statusModification = this.GameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(this.GameworldInstance.EnvironmentEntity, GameLogicIDs.GameworldStatusValues.AlarmLevel, 1);
					this.GameworldInstance.VisualizationItemFactory.PublishGameworldStatusValueUpdate(statusModification, this.GameworldInstance.EnvironmentEntity);
					this.GameworldInstance.VisualizationItemFactory.StartConversation(CommandingAgent.Entity, null, "[level]/Commander/ReinforcementsArrived");
					var defendingIdleSquad = GetIdleSquads().FirstOrDefault();
					if (defendingIdleSquad != null)
					{
						defendingIdleSquad.SetCommand(new AISquadCommand_Attack(null, 0f));
					}
					mRuntimeData.ReinforcementsTick = -1;
				}
			}
		}

		public override void OnAgentAdded(IAIAgent aiAgent)
		{
		}

		public override void OnAgentRemoved(IAIAgent aiAgent)
		{
		}

		public override void OnAgentDied(IAIAgent deadAgent)
		{
		}

		protected override void SetTeamToAlarmedState(IAIAgent agent)
		{
			mRuntimeData.Alarm = true;
			AreaUnderAttack = this.GetContainingAreaOfInterest(agent) ?? this.GetClosestAreaOfInterest(agent);

			base.SetTeamToAlarmedState(null);

			this.GameworldInstance.VisualizationItemFactory.StartConversation(CommandingAgent.Entity, null, "[level]/Commander/AlertMap");

			foreach (AISquad squad in AITeam.GetSquads())
			{
				// Each squad defends the area its current command names, or the nearest one when
				// that is null.
				var last = squad.CurrentCommand.AreaOfInterest ?? this.GetClosestAreaOfInterest(squad);
				squad.Defend(last);
			}

			// Runs after the defend orders, so it matches against the command each squad now
			// holds; squads at the area under attack switch to an attack with no area.
			foreach (AISquad squad in AITeam.GetSquads(false).Where(squad => squad.CurrentCommand.AreaOfInterest == AreaUnderAttack))
			{
				squad.SetCommand(new AISquadCommand_Attack(null, 0f));
			}
		}

		#endregion
	}
}
