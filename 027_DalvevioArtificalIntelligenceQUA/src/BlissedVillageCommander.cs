/*
 * Drives the enemy team on the BlissedVillage level through five phases, each tied to a trigger,
 * attack and defend area of interest; entering a phase plays that phase's commander dialog through
 * its OnExecute callback. Squad state is held as flags in the runtime data component. While
 * SetInactiveTags is set, squads Bravo, Charlie and Commander are marked Inactive until phase four
 * or five clears the flag. Once phase five runs, AllAttack turns every squad with members into an
 * attacker. InitLoadedOrNewGame rebuilds the tags from these flags, so the flags, not the tags,
 * carry the state between sessions.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders {
	/// <summary>
	/// Commander for the BlissedVillage browser game level.
	/// </summary>
	public class BlissedVillageCommander : GuardBaseCommander {
		#region Constants
		/// <summary>
		/// Message name whose arrivals are counted in BlissZombiesRespawned.
		/// </summary>
		private const string MESSAGE_BLISSZOMBIESRESPAWNED = "BlissZombiesRespawned";
		
		/// <summary>
		/// Dialog ids passed to PlayCommanderDialog; each phase constant below is played by the
		/// ExecutePhase method of the same number.
		/// </summary>
		private const string DIALOG_BLISSZOMBIESRESPAWNED = "03-04_BlissedVillage/Commander/BlissedZombiesRespawned";
		private const string DIALOG_PHASEONE = "03-04_BlissedVillage/Commander/EnemyAtTheRiverbank";
		private const string DIALOG_PHASETWO = "03-04_BlissedVillage/Commander/EnemyOnTheRoad";
		private const string DIALOG_PHASETHREE = "03-04_BlissedVillage/Commander/EnemyAtHousings";
		private const string DIALOG_PHASEFOUR = "03-04_BlissedVillage/Commander/EnemyAtCenterOfVillage";
		private const string DIALOG_PHASEFIVE = "03-04_BlissedVillage/Commander/EnemyAtMyPosition";
		#endregion
		#region Fields
		/// <summary>
		/// Persisted flags and counter (SetInactiveTags, AllAttack, ZombiesRespawned) that this
		/// commander reads on init and updates in its handlers.
		/// </summary>
		private readonly BlissedVillageCommanderRuntimeDataComponent mRuntimeData;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <seealso cref="BlissedVillageCommander"/> class.
		/// </summary>
		/// <param name="aiTeam">The <see cref="IAITeam" /> instance that this <see cref="BaseCommander" /> uses.</param>
		/// <param name="gameworldInstance">The <see cref="IGameworldInstance" /> instance this <see cref="BaseCommander" /> uses.</param>
		/// <param name="randomNumberGenerator">The <see cref="IRandomNumberGenerator" /> instance this <see cref="BaseCommander" /> uses.</param>
		public BlissedVillageCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
							  : base(aiTeam, gameworldInstance, randomNumberGenerator) {
			mRuntimeData = GetRuntimeData<BlissedVillageCommanderRuntimeDataComponent>();
			mMinimumAttackerCount = 4;

			// Five areas of interest looked up by name; the names must exist on the map, and the
			// same wrapper objects are shared by several phases below.
			AreaOfInterestWrapper aoIStartBeachWrap = GetAreaOfInterest("AoI_Start_Beach");
			AreaOfInterestWrapper aoIStartRoadWrap = GetAreaOfInterest("AoI_Start_Road");
			AreaOfInterestWrapper aoIStartHousingsWrap = GetAreaOfInterest("AoI_Start_Housings");
			AreaOfInterestWrapper aoIMidWrap = GetAreaOfInterest("AoI_Mid");
			AreaOfInterestWrapper aoIEndWrap = GetAreaOfInterest("AoI_End");

			// Phases one to three trigger on successive start areas; phase one attacks the road
			// but defends the housings, while every later phase uses one area for all three roles.
			PhaseData phaseOne = new PhaseData { TriggerArea = aoIStartBeachWrap, AttackArea = aoIStartRoadWrap, DefendArea = aoIStartHousingsWrap, OnExecute = ExecutePhaseOne };
			PhaseData phaseTwo = new PhaseData { TriggerArea = aoIStartRoadWrap, AttackArea = aoIStartHousingsWrap, DefendArea = aoIStartHousingsWrap, OnExecute = ExecutePhaseTwo };
			PhaseData phaseThree = new PhaseData { TriggerArea = aoIStartHousingsWrap, AttackArea = aoIStartHousingsWrap, DefendArea = aoIStartHousingsWrap, OnExecute = ExecutePhaseThree };
			PhaseData phaseFour = new PhaseData { TriggerArea = aoIMidWrap, AttackArea = aoIMidWrap, DefendArea = aoIMidWrap, OnExecute = ExecutePhaseFour };
			PhaseData phaseFive = new PhaseData { TriggerArea = aoIEndWrap, AttackArea = aoIEndWrap, DefendArea = aoIEndWrap, OnExecute = ExecutePhaseFive };

			// Phases one to three may move to any other phase, phase four only to phase five, and
			// phase five is given no transitions here.
			phaseOne.AllowedTransitions = new PhaseData[] { phaseTwo, phaseThree, phaseFour, phaseFive };
			phaseTwo.AllowedTransitions = new PhaseData[] { phaseThree, phaseFour, phaseFive, phaseOne };
			phaseThree.AllowedTransitions = new PhaseData[] { phaseFour, phaseFive, phaseOne, phaseTwo };
			phaseFour.AllowedTransitions = new PhaseData[] { phaseFive };

			SetPhases(new[] { phaseOne, phaseTwo, phaseThree, phaseFour, phaseFive }, phaseFive);
			SubscribeTo(MESSAGE_BLISSZOMBIESRESPAWNED, BlissZombiesRespawned);
		}
		#endregion
		#region  Methods
		public override void InitLoadedOrNewGame() {
			base.InitLoadedOrNewGame();

			// Re-adds Inactive to the three named squads while the flag is still set;
			// RemoveInactiveTagFromSquads uses the same id list to take it off again.
			if(mRuntimeData.SetInactiveTags) {
				foreach(var squad in AITeam.GetSquads(true)) {
					if(squad.SquadID == "Bravo" || squad.SquadID == "Charlie" || squad.SquadID == "Commander") {
						squad.Tags.Add(Tags.SquadTags.Inactive);
					}
				}
			}
			// Repeats the tag swap of EverySquadAttack but issues no new Attack order.
			if(mRuntimeData.AllAttack) {
				foreach(var squad in AITeam.GetSquadsWithMembers(true)) {
					if(squad.Tags.Contains(Tags.SquadTags.Defender)) {
						squad.Tags.Remove(Tags.SquadTags.Defender);
					}
					if(!squad.Tags.Contains(Tags.SquadTags.Attacker)) {
						squad.Tags.Add(Tags.SquadTags.Attacker);
					}
				}
			}
		}
		private void ExecutePhaseOne() {
			PlayCommanderDialog(DIALOG_PHASEONE);
		}

		private void ExecutePhaseTwo() {
			PlayCommanderDialog(DIALOG_PHASETWO);
		}

		private void ExecutePhaseThree() {
			PlayCommanderDialog(DIALOG_PHASETHREE);
		}

		private void ExecutePhaseFour() {
			PlayCommanderDialog(DIALOG_PHASEFOUR);
			RemoveInactiveTagFromSquads();
		}

		/// <summary>
		/// The flag is cleared before the loop, so when phase four and phase five both run, only
		/// the first call removes the tags.
		/// </summary>
		private void RemoveInactiveTagFromSquads() {
			if(mRuntimeData.SetInactiveTags) {
				mRuntimeData.SetInactiveTags = false;
				foreach(var squad in AITeam.GetSquads(true)) {
					if(squad.SquadID == "Bravo" || squad.SquadID == "Charlie" || squad.SquadID == "Commander") {
						squad.Tags.Remove(Tags.SquadTags.Inactive);
					}
				}
			}
		}

		private void ExecutePhaseFive() {
			PlayCommanderDialog(DIALOG_PHASEFIVE);
			RemoveInactiveTagFromSquads();
			// Only acts if AllAttack is not yet set; nothing in this class sets it except
			// EverySquadAttack.
			if(!mRuntimeData.AllAttack) {
				EverySquadAttack();
			}
		}

		/// <summary>
		/// Counts the messages in runtime data and plays the dialog only on the second one; for
		/// example, counts 1, 2 and 3 play nothing, the dialog, then nothing.
		/// </summary>
		private void BlissZombiesRespawned() {
			mRuntimeData.ZombiesRespawned++;
			if(mRuntimeData.ZombiesRespawned == 2) {
				PlayCommanderDialog(DIALOG_BLISSZOMBIESRESPAWNED);
			}
		}

		/// <summary>
		/// When the physical commander is dead, the dialog is skipped and nothing else is played in
		/// its place.
		/// </summary>
		private void PlayCommanderDialog(string dialogId) {
			if(IsPhysicalCommanderAlive()) {
				this.TriggerDialogActivity(GetPhysicalCommander(), dialogId);
			}
		}

		/// <summary>
		/// Sets AllAttack before the loop, then makes each squad with members an attacker without
		/// the Defender tag and sends it at AoI_End with the default flanker ratio.
		/// </summary>
		private void EverySquadAttack() {
			mRuntimeData.AllAttack = true;
			foreach(var squad in AITeam.GetSquadsWithMembers(true)) {
				if(squad.Tags.Contains(Tags.SquadTags.Defender)) {
					squad.Tags.Remove(Tags.SquadTags.Defender);
				}
				if(!squad.Tags.Contains(Tags.SquadTags.Attacker)) {
					squad.Tags.Add(Tags.SquadTags.Attacker);
				}
				squad.Attack(GetAreaOfInterest("AoI_End"), mDefaultFlankerRatio);
			}
		}
		#endregion
	}
}
