/*
 * Runs the guards of the bridge map on top of the base guard behaviour. It plays scripted dialogs
 * through the physical commander and starts a reinforcement respawn on a fixed round. The last
 * round seen and whether the reinforcements have spawned are kept in runtime data, which lets
 * OnReinforcementCall and the alarm handler check them between updates.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public sealed class BridgeCommander : GuardBaseCommander
	{
		/// <summary>
		/// OnUpdate compares the round to this value with ==, so the spawn, the arrival dialog and
		/// the respawn event happen only in the update for round 7.
		/// </summary>
		private const int TURN_WITH_REINFORCEMENTS = 7;

		private const string DIALOG_BLACK_MERC_CALL = "01-06_TheBridge/Custom/BlackMercComing";
		private const string DIALOG_CALL_FOR_HELP = "01-06_TheBridge/Custom/CallingBackup";
		private const string DIALOG_BLACK_MERC_ARRIVE_ALARM = "01-06_TheBridge/Custom/ArrivingAlarm";
		private const string DIALOG_BLACK_MERC_ARRIVE_NO_ALARM = "01-06_TheBridge/Custom/ArrivingNoAlarm";
		private const string DIALOG_REINFORCEMENT_CALL = "01-06_TheBridge/Custom/ReinforcementCall";

		private readonly BridgeCommanderRuntimeDataComponent mRuntimeData;

		/// <summary>
		/// Leader of the Respawn-tagged squad. It stays null until OnAgentAdded sees that leader,
		/// and a later leader of such a squad replaces it.
		/// </summary>
		private IAIAgent mBlackMerc;
		const string MESSAGE_SETGUARD = "SetGuard";

		public BridgeCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
			mRuntimeData = GetRuntimeData<BridgeCommanderRuntimeDataComponent>();

			mMinimumAttackerCount = 4;

			// OnReinforcementCall runs each time a CalledReinforcements message reaches this
			// commander.
			SubscribeTo("CalledReinforcements", OnReinforcementCall);
		}

		public override void InitLoadedOrNewGame()
		{
			base.InitLoadedOrNewGame();

			TrackPhysicalCommander();
		}

		protected override void OnFirstUpdate()
		{
			base.OnFirstUpdate();

			// If the physical commander is already dead at the first update, the opening dialog is
			// skipped.
			if (IsPhysicalCommanderAlive())
			{
				this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_BLACK_MERC_CALL);
			}
		}

		public override void OnAgentAdded(IAIAgent aiAgent)
		{
			base.OnAgentAdded(aiAgent);

			if (aiAgent.IsSquadLeader() && aiAgent.AISquad.Tags.Contains(Tags.SquadTags.Respawn))
			{
				mBlackMerc = aiAgent;
				TrackedEntities.Track(mBlackMerc);
			}
		}

		protected override void OnSetTeamToAlarmedState(IAIAgent reportingAgent = null)
		{
			base.OnSetTeamToAlarmedState(reportingAgent);

			// Once the reinforcements have spawned, raising the alarm no longer plays the
			// call-for-help dialog.
			if (IsPhysicalCommanderAlive() && !mRuntimeData.BlackHasSpawned)
			{
				this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_CALL_FOR_HELP);
			}
		}

		protected override void OnUpdate(int currentRound)
		{
			base.OnUpdate(currentRound);

			// The round is stored because OnReinforcementCall runs outside OnUpdate and needs to
			// know whether any round has passed.
			mRuntimeData.CurrentRound = currentRound;

			if (currentRound == TURN_WITH_REINFORCEMENTS)
			{
				mRuntimeData.BlackHasSpawned = true;
				// mAlarm picks the arrival dialog. For example, a team that is not alarmed at
				// round 7 hears ArrivingNoAlarm.
				if (mAlarm)
				{
					this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_BLACK_MERC_ARRIVE_ALARM);
				}
				else
				{
					this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_BLACK_MERC_ARRIVE_NO_ALARM);
				}
				this.TriggerGoalomatActivity("Event:Respawn");
			}
		}

		private void OnReinforcementCall()
		{
			// The call is ignored while CurrentRound is still 0.
			if (IsPhysicalCommanderAlive() && mAlarm && (mRuntimeData.CurrentRound > 0))
			{
				// Before the spawn, the dialog always plays. After it, the dialog plays only while
				// the tracked black merc is alive.
				if (!mRuntimeData.BlackHasSpawned || TrackedEntities[mBlackMerc].IsAlive)
				{
					this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_REINFORCEMENT_CALL);
				}
			}
		}

		public override void OnMessageReceived(string message)
		{
			base.OnMessageReceived(message);
			if (message == MESSAGE_SETGUARD)
			{
				var squad = AITeam.GetSquads().FirstOrDefault(s => s.SquadID == Map_01_06_TheBridge.SquadIds.Alpha.Name);
				// If no squad has the Alpha id, the message does nothing.
				if (squad != null) squad.Guard(GetAreaById("AoI_Bridge"));
			}
		}
	}
}
