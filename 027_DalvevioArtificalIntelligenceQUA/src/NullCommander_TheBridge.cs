/*
 * Scripts the bridge guards' reaction as a chain of turn events, each queued with a delay in
 * turns. At the start, squads guard the bridge or its far end and a check-in dialog is queued.
 * Three things lead to SetTeamToAlarmedState: the team reaching full awareness, the deaths of two
 * tracked agents, or TurnEvent_RaiseAlarm. SetTeamToAlarmedState then queues a reinforcement call
 * and a reevaluation that repeats itself. Runtime data holds the alarm flag, the respawn greeting
 * and the last known player area id, and the LastKnownPlayerArea setter keeps that id in step with
 * the wrapper.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	// Technical Commander reacts to very specific events in 01_06_TheBridge
	public class NullCommander_TheBridge : AnAIMapCommander
	{
		private const string DIALOG_CALL_FOR_REINFORCEMENTS = "01-06_TheBridge/Custom/CallForReinforcements";
		private const string DIALOG_CHECK_STILL_ALIVE = "01-06_TheBridge/Custom/CheckStillAlive";
		private const string DIALOG_CHECK_DEAD = "01-06_TheBridge/Custom/CheckDead";
		private const string DIALOG_HOLD_POSITION = "01-06_TheBridge/Custom/HoldYourPosition";
		private const string DIALOG_REINFORCEMENTS_ARRIVED = "01-06_TheBridge/Custom/ReinforcementsArrived";
		private const string DIALOG_ALARMED = "01-06_TheBridge/Custom/Alarmed";
		private const string DIALOG_ALARM_RAISED = "01-06_TheBridge/Custom/AlarmRaised";

		/// <summary>
		/// These are numeric keys given to TrackedEntities, IsAlive and agent.Is. DUDE_LIFT_18
		/// speaks every dialog here, and several turn events act only while it is alive.
		/// </summary>
		private const int DUDE_LIFT_18 = 721203;
		private const int DUDE_B_2_01 = 721204;
		private const int DUDE_A_1_01_COMMANDER = 721205;

		private const string AREA_BRIDGE = "AoI_Bridge";
		private const string AREA_BRIDGE_END = "AoI_Bridge_End";

		/// <summary>
		/// Each handle is made once in the constructor by registering its method under the method's
		/// name. Later code queues it with AddTurnEvent.
		/// </summary>
		private readonly TurnEventFunction mTurnEvent_FirstCallToGuard;
		private readonly TurnEventFunction mTurnEvent_FullBlownAttack;
		private readonly TurnEventFunction mTurnEvent_CallDeadAgent;
		private readonly TurnEventFunction mTurnEvent_CallReinforcements;
		private readonly TurnEventFunction mTurnEvent_ReevaluateSituation;
		private readonly TurnEventFunction mTurnEvent_RaiseAlarm;

		private readonly TheBridgeCommanderRuntimeDataComponent mRuntimeData;

		/// <summary>
		/// GetLastKnownPlayerArea returns this area when the team remembers no enemy. It is set in
		/// InitLoadedOrNewGame.
		/// </summary>
		private AreaOfInterestWrapper mDefaultAreaOfInterest;
		private AreaOfInterestWrapper mLastKnownPlayerArea;
		private AreaOfInterestWrapper LastKnownPlayerArea
		{
			get { return mLastKnownPlayerArea; }
			// The setter also stores the area's trigger id in runtime data, or null for a null
			// area, so the constructor can rebuild the wrapper from that id.
			set
			{
				mLastKnownPlayerArea = value;
				mRuntimeData.LastKnownPlayerArea = mLastKnownPlayerArea?.RuntimeAreaOfInterestTrigger.Id;
			}
		}

		public NullCommander_TheBridge(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
			mRuntimeData = GetRuntimeData<TheBridgeCommanderRuntimeDataComponent>();
			// This writes the field directly, so the stored id is read back without being written
			// again.
			mLastKnownPlayerArea = GetAreaById(mRuntimeData.LastKnownPlayerArea);

			mTurnEvent_FirstCallToGuard = RegisterTurnEventFunction(nameof(TurnEvent_FirstCallToGuard), TurnEvent_FirstCallToGuard);
			mTurnEvent_FullBlownAttack = RegisterTurnEventFunction(nameof(TurnEvent_FullBlownAttack), TurnEvent_FullBlownAttack);
			mTurnEvent_CallDeadAgent = RegisterTurnEventFunction(nameof(TurnEvent_CallDeadAgent), TurnEvent_CallDeadAgent);
			mTurnEvent_CallReinforcements = RegisterTurnEventFunction(nameof(TurnEvent_CallReinforcements), TurnEvent_CallReinforcements);
			mTurnEvent_ReevaluateSituation = RegisterTurnEventFunction(nameof(TurnEvent_ReevaluateSituation), TurnEvent_ReevaluateSituation);
			mTurnEvent_RaiseAlarm = RegisterTurnEventFunction(nameof(TurnEvent_RaiseAlarm), TurnEvent_RaiseAlarm);

			TrackedEntities.Track(DUDE_LIFT_18);
			TrackedEntities.Track(DUDE_B_2_01);
			TrackedEntities.Track(DUDE_A_1_01_COMMANDER);
		}

		public override void InitLoadedOrNewGame()
		{
			base.InitLoadedOrNewGame();

			mDefaultAreaOfInterest = this.GetAreaOfInterest(AREA_BRIDGE);
		}

		protected override void OnFirstUpdate()
		{
			base.OnFirstUpdate();

			// Only squads with members are placed. A squad whose id is not one of the four listed
			// keeps its current orders.
			foreach (var squad in AITeam.GetSquadsWithMembers())
			{
				switch (squad.SquadID)
				{
					case "Alpha":
					case "Bravo":
						squad.Guard(this.GetAreaOfInterest(AREA_BRIDGE));
						break;
					case "Charlie":
					case "Commander":
						squad.Guard(this.GetAreaOfInterest(AREA_BRIDGE_END));
						break;
				}
			}

			AddTurnEvent(0, mTurnEvent_FirstCallToGuard);
		}

		protected override void OnUpdate(int currentRound)
		{
			base.OnUpdate(currentRound);

			UpdateAlarmState();
		}

		private void UpdateAlarmState()
		{
			if (!mRuntimeData.Alarm)
			{
				// Equals(1f) is an exact float comparison, so a minimum of 0.99 does not raise the
				// alarm. Because of the Alarm check above, this can raise the alarm only once.
				if (AITeam.AwarenessStateMinumum.Equals(1f))
				{
					SetTeamToAlarmedState(null);
				}
			}
		}

		private AreaOfInterestWrapper GetLastKnownPlayerArea()
		{
			if (AITeam.AITeamMemory.KnownEnemySnapshots.Count > 0)
			{
				// This takes the first snapshot in memory's own order and maps it to the closest
				// area of interest.
				return this.GetClosestAreaOfInterestForLastKnownPosition(AITeam.AITeamMemory.KnownEnemySnapshots.FirstOrDefault());
			}
			return mDefaultAreaOfInterest;
		}

		public override void OnAgentAdded(IAIAgent agent)
		{
			base.OnAgentAdded(agent);
			// Any member of a Respawn-tagged squad triggers this branch, not only its leader.
			if (agent.AISquad.Tags.Contains(Tags.SquadTags.Respawn))
			{
				CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(OnAgentAdded) + ": Respawn agent added");

				// As soon as a reinforcement merc has spawned, go alert
				agent.SetToMinimumAlarmedState();
				AITeam.UpdateAwarenessState();

				// RespawnGreeted limits the greeting and the full attack to the first respawned
				// agent, even when several arrive.
				if (!mRuntimeData.RespawnGreeted)
				{
					this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_REINFORCEMENTS_ARRIVED);
					mRuntimeData.RespawnGreeted = true;
					AddTurnEvent(0, mTurnEvent_FullBlownAttack);
				}
			}
		}

		public override void OnAgentDied(IAIAgent agent)
		{
			base.OnAgentDied(agent);

			if (agent.Is(DUDE_B_2_01) || agent.Is(DUDE_A_1_01_COMMANDER))
			{
				// If both Agents are dead, let CommandCenter know.
				if (!IsAlive(DUDE_B_2_01) && !IsAlive(DUDE_A_1_01_COMMANDER))
				{
					// This is queued from whichever of the two deaths leaves both agents dead.
					AddTurnEvent(1, mTurnEvent_CallDeadAgent); // Wait for one turn
				}
			}
		}

		protected override void SetTeamToAlarmedState(IAIAgent agent)
		{
			// Alarm is set first, which stops UpdateAlarmState and TurnEvent_CallDeadAgent from
			// escalating again. The agent argument is not used, and null is passed to the base.
			mRuntimeData.Alarm = true;
			LastKnownPlayerArea = GetLastKnownPlayerArea();

			base.SetTeamToAlarmedState(null);

			// While DUDE_LIFT_18 lives, attackers push the bridge, defenders hold its end,
			// reinforcements are called after 1 turn and the situation is reevaluated after 3.
			// Without DUDE_LIFT_18, every manned squad attacks the last known player area.
			if (IsAlive(DUDE_LIFT_18))
			{
				AddTurnEvent(1, mTurnEvent_CallReinforcements);
				AddTurnEvent(3, mTurnEvent_ReevaluateSituation);

				AITeam.GetSquadsWithAnyTag(Tags.SquadTags.Attacker).Attack(this.GetAreaOfInterest(AREA_BRIDGE));
				AITeam.GetSquadsWithAnyTag(Tags.SquadTags.Defender).Defend(this.GetAreaOfInterest(AREA_BRIDGE_END));
			}
			else
			{
				AITeam.GetSquadsWithMembers().Attack(LastKnownPlayerArea);
			}
		}

		private void TurnEvent_CallReinforcements()
		{
			// Aliveness is checked again because the agent may have died during the one-turn wait.
			if (IsAlive(DUDE_LIFT_18))
			{
				this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_CALL_FOR_REINFORCEMENTS);
				this.TriggerGoalomatActivity("Event:Respawn");
				CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(TurnEvent_CallReinforcements));
			}
		}

		/// <summary>
		/// While DUDE_LIFT_18 is alive, the message is logged at info level. Otherwise the message
		/// is dropped and a fixed warning is written instead.
		/// </summary>
		private void CommanderLog(string message)
		{
			if (IsAlive(DUDE_LIFT_18)) Logger.Debug.Info($"===== {message} =====");
			else Logger.Debug.Warning($"===== {nameof(NullCommander_TheBridge)}.{nameof(CommanderLog)}: Commander is not alive/present. =====");
		}

		private void TurnEvent_FirstCallToGuard()
		{
			this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_CHECK_STILL_ALIVE);
			CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(TurnEvent_FirstCallToGuard));
		}

		private void TurnEvent_CallDeadAgent()
		{
			// Once the alarm is up, nothing happens here. Otherwise the check-dead dialog plays
			// and TurnEvent_RaiseAlarm is queued.
			if (!mRuntimeData.Alarm)
			{
				this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_CHECK_DEAD);
				CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(TurnEvent_CallDeadAgent));

				AddTurnEvent(1, mTurnEvent_RaiseAlarm); // Wait for one more turn, for another chance...
			}
		}

		private void TurnEvent_RaiseAlarm()
		{
			this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_HOLD_POSITION);

			// Another path may have raised the alarm during the wait, and this check keeps
			// SetTeamToAlarmedState from running a second time.
			if (IsAlive(DUDE_LIFT_18) && !mRuntimeData.Alarm)
			{
				CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(TurnEvent_RaiseAlarm));
				SetTeamToAlarmedState(null);
			}
		}

		private void TurnEvent_FullBlownAttack()
		{
			if (IsAlive(DUDE_LIFT_18))
			{
				this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_ALARM_RAISED);
				CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(TurnEvent_FullBlownAttack));

				// This targets LastKnownPlayerArea as last stored by the alarm, a reevaluation or
				// the constructor's restore.
				AITeam.GetSquadsWithMembers().Attack(LastKnownPlayerArea);
			}
		}

		private void TurnEvent_ReevaluateSituation()
		{
			// Reevaluate situation
			if (IsAlive(DUDE_LIFT_18))
			{
				this.TriggerDialogActivity(TrackedEntities[DUDE_LIFT_18].Entity, DIALOG_ALARMED);
				CommanderLog(nameof(NullCommander_TheBridge) + "." + nameof(TurnEvent_ReevaluateSituation) + ": Bla bla!");
				var currentLastKnownPlayerArea = GetLastKnownPlayerArea();
				// Squads get new orders only when the area has changed, for example from the
				// bridge to the bridge end.
				if (currentLastKnownPlayerArea != LastKnownPlayerArea)
				{
					// GetSquads is used here rather than GetSquadsWithMembers, so squads without
					// members are ordered too.
					AITeam.GetSquads().Attack(currentLastKnownPlayerArea);
				}
				LastKnownPlayerArea = currentLastKnownPlayerArea;

				// The event reschedules itself every 4 turns. The chain ends the first time it
				// fires while DUDE_LIFT_18 is dead.
				AddTurnEvent(4, mTurnEvent_ReevaluateSituation);
			}
		}
	}
}
