/*
 * Controls the enemy team on the CastleIndoor level: the Xray and Yankee squads have their goal
 * components switched off until a drugging message, while level messages move the team's default
 * areas from the entrance to the chapel and then to the throne room. The runtime flag
 * WasElliotBlissed decides which state applies. AfterElliotDrugged sets the flag once, reactivates
 * both squads and queues a turn event that turns every non-inactive squad into an attacker aimed
 * at the throne room. The agent taken from a Special-tagged squad is tracked as Elliot and speaks
 * some of the dialogs.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders {
	public class CastleIndoorCommander : GuardBaseCommander {
		#region Fields
		/// <summary>
		/// Throne-room area, used by the guard order, the attack order and the default-area change.
		/// </summary>
		private readonly AreaOfInterestWrapper mAreaOfInterestThroneRoom;
		/// <summary>
		/// Handle for UpdateCommandsAfterElliotDrugged, registered by name in the constructor so
		/// AfterElliotDrugged can queue it as a turn event.
		/// </summary>
		private readonly TurnEventFunction mUpdateCommandsAfterElliotDrugged;

		private AISquad mBlackMercSquad;
		private AISquad mElliotSquad;
		/// <summary>
		/// Set in OnAgentAdded and dereferenced by CalledReinforcements and ChapelAreaEntered.
		/// </summary>
		private IAIAgent mElliot;

		#region Constants
		private const string DIALOG_TRIGGERRESPAWN = "04-02_CastleIndoor/Commander/TriggerRespawn";
		private const string DIALOG_TRIGGERRESPAWN_ALTERNATIVE = "04-02_CastleIndoor/Commander/TriggerRespawnAlternative";
		private const string DIALOG_ELLIOTCOMMENTSCALLREINFORCEMENTS = "04-02_CastleIndoor/Custom/ElliotCommentsCallReinforcements";
		#endregion
		#endregion
		#region Properties
		/// <summary>
		/// Fetches the squad by id on first use and caches it through the setter; a null result is
		/// not cached, so the lookup repeats on each access.
		/// </summary>
		private AISquad BlackMercSquad {
			get { return mBlackMercSquad ?? (BlackMercSquad = AITeam.GetSquadByID(MapInfos.Map_04_02_CastleIndoor.SquadIds.Xray.Name)); }
			set { mBlackMercSquad = value; }
		}

		private AISquad ElliotSquad {
			get { return mElliotSquad ?? (ElliotSquad = AITeam.GetSquadByID(MapInfos.Map_04_02_CastleIndoor.SquadIds.Yankee.Name)); }
			set { mElliotSquad = value; }
		}

		/// <summary>
		/// The runtime data for this commander.
		/// </summary>
		private readonly CastleIndoorCommanderRuntimeDataComponent mRuntimeData;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <seealso cref="CastleIndoorCommander" /> class.
		/// </summary>
		/// <param name="aiTeam">The <see cref="IAITeam"/> instance that this <see cref="BaseCommander"/> uses.</param>
		/// <param name="gameworldInstance">The <see cref="IGameworldInstance"/> instance this <see cref="BaseCommander"/> uses.</param>
		/// <param name="randomNumberGenerator">The <see cref="IRandomNumberGenerator"/> instance this <see cref="BaseCommander"/> uses.</param>
		public CastleIndoorCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator) {
			mRuntimeData = GetRuntimeData<CastleIndoorCommanderRuntimeDataComponent>();
			mUpdateCommandsAfterElliotDrugged = RegisterTurnEventFunction("UpdateCommandsAfterElliotDrugged", UpdateCommandsAfterElliotDrugged);

			mMinimumAttackerCount = 4;

			// Both default areas start at the entrance; ChapelAreaEntered and ThroneRoomOpened
			// move them later.
			AreaOfInterestWrapper aoIEntranceWrap = GetAreaOfInterest("AoI_Entrance");
			mAreaOfInterestThroneRoom = GetAreaOfInterest("AoI_ThroneRoom");

			DefaultAttackArea = aoIEntranceWrap;
			DefaultDefendArea = aoIEntranceWrap;

			SubscribeTo("CalledReinforcements", CalledReinforcements);
			SubscribeTo("ElliotTeleportFinished", ElliotTeleportFinished);
			SubscribeTo("AfterElliotDrugged", AfterElliotDrugged);
			SubscribeTo("ChapelAreaEntered", ChapelAreaEntered);
			SubscribeTo("ThroneRoomOpened", ThroneRoomOpened);
		}
		#endregion
		#region Methods
		public override void InitLoadedOrNewGame() {
			base.InitLoadedOrNewGame();

			// Before the drugging, every member of both squads loses its AIAgentGoalComponent.
			// Afterwards, the tags are restored to match what AfterElliotDrugged and
			// UpdateCommandsAfterElliotDrugged leave, but no new attack order is issued.
			if(!mRuntimeData.WasElliotBlissed) {
				foreach(var attachedSquadMember in BlackMercSquad) {
					GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<AIAgentGoalComponent>(attachedSquadMember.Entity);
				}
				foreach(var attachedSquadMember in ElliotSquad) {
					GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<AIAgentGoalComponent>(attachedSquadMember.Entity);
				}
			}
			else {
				BlackMercSquad.Tags.Remove(Tags.SquadTags.Inactive);
				BlackMercSquad.Tags.Remove(Tags.SquadTags.IgnoreWhenAlarmed);
				foreach(var squad in AITeam.GetSquadsWithMembers(false)) {
					if(!squad.Tags.Contains(Tags.SquadTags.Inactive)) {
						squad.Tags.Clear();
						squad.Tags.Add(Tags.SquadTags.Attacker);
					}
				}
			}
		}

		public override void OnAgentAdded(IAIAgent aiAgent) {
			base.OnAgentAdded(aiAgent);
			// If several agents come from Special-tagged squads, the last one added becomes
			// mElliot.
			if(aiAgent.AISquad.Tags.Contains(Tags.SquadTags.Special)) {
				mElliot = aiAgent;
				TrackedEntities.Track(mElliot);
			}
		}

		private void CalledReinforcements() {
			if(TrackedEntities[mElliot].IsAlive) {
				this.TriggerDialogActivity(mElliot.Entity, DIALOG_ELLIOTCOMMENTSCALLREINFORCEMENTS);
			}
		}

		private void ElliotTeleportFinished() {
			ElliotSquad.Guard(mAreaOfInterestThroneRoom);
			BlackMercSquad.Guard(mAreaOfInterestThroneRoom);
		}

		private void AfterElliotDrugged() {
			// The flag guard makes this handler act only once; repeated messages do nothing.
			if(!mRuntimeData.WasElliotBlissed) {
				mRuntimeData.WasElliotBlissed = true;
				foreach(var attachedSquadMember in BlackMercSquad) {
					GameworldInstance.MetaSystemsContext.EntitySystem.ReactivateComponents<AIAgentGoalComponent>(attachedSquadMember.Entity);
				}
				foreach(var attachedSquadMember in ElliotSquad) {
					GameworldInstance.MetaSystemsContext.EntitySystem.ReactivateComponents<AIAgentGoalComponent>(attachedSquadMember.Entity);
				}
				BlackMercSquad.Tags.Remove(Tags.SquadTags.Inactive);
				BlackMercSquad.Tags.Remove(Tags.SquadTags.IgnoreWhenAlarmed);
				// The attack orders come from this queued turn event, not from this handler.
				AddTurnEvent(0, mUpdateCommandsAfterElliotDrugged);
			}
		}

		/// <summary>
		/// Clearing all tags drops roles such as Defender or Special before Attacker is added;
		/// squads still tagged Inactive keep their tags and get no order.
		/// </summary>
		private void UpdateCommandsAfterElliotDrugged() {
			foreach(var squad in AITeam.GetSquadsWithMembers(false)) {
				if(!squad.Tags.Contains(Tags.SquadTags.Inactive)) {
					squad.Tags.Clear();
					squad.Tags.Add(Tags.SquadTags.Attacker);
					squad.Attack(mAreaOfInterestThroneRoom, mDefaultFlankerRatio);
				}
			}
		}

		/// <summary>
		/// Moves both default areas to the chapel. The respawn dialog comes from the physical
		/// commander, or from Elliot with the alternative text if the commander is dead.
		/// </summary>
		private void ChapelAreaEntered() {
			AreaOfInterestWrapper aOIChapelWrap = GetAreaOfInterest("AoI_Chapel");

			DefaultAttackArea = aOIChapelWrap;
			DefaultDefendArea = aOIChapelWrap;

			if(IsPhysicalCommanderAlive()) {
				this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_TRIGGERRESPAWN);
			}
			else {
				this.TriggerDialogActivity(mElliot.Entity, DIALOG_TRIGGERRESPAWN_ALTERNATIVE);
			}
		}

		private void ThroneRoomOpened() {
			DefaultAttackArea = mAreaOfInterestThroneRoom;
			DefaultDefendArea = mAreaOfInterestThroneRoom;
		}
		#endregion
	}
}
