using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders {

	/// <summary>
	/// Commander for the BlissedVillage browser game level. This base commander class tells the "Disturbed" civillian to move to a certain position when the bonfire was destroyed and when the Skeletons were killed.
    /// The "Disturbed" guy will then escape from the area, so the player cannot complete the level without interacting with him.
	/// </summary>
	public class BlissedVillageCivillianCommander : BaseCommander {
		#region Fields
		/// <summary>
		/// Persisted runtime state, so the guard point assignment survives a save and reload.
		/// </summary>
		private readonly BlissedVillageCivillianCommanderRuntimeDataComponent mRuntimeData;

		/// <summary>
		/// Holds the last agent passed to OnAgentAdded, so with more than one agent only the latest
		/// is guarded.
		/// </summary>
		private IAIAgent mNarcissa;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <seealso cref="BlissedVillageCivillianCommander" /> class.
		/// </summary>
		/// <param name="aiTeam">The <see cref="IAITeam"/> instance that this <see cref="BaseCommander"/> uses.</param>
		/// <param name="gameworldInstance">The <see cref="IGameworldInstance"/> instance this <see cref="BaseCommander"/> uses.</param>
		/// <param name="randomNumberGenerator">The <see cref="IRandomNumberGenerator"/> instance this <see cref="BaseCommander"/> uses.</param>
		public BlissedVillageCivillianCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance,
			IRandomNumberGenerator randomNumberGenerator, float defaultFlankerRatio = .5f)
			: base(aiTeam, gameworldInstance, randomNumberGenerator, defaultFlankerRatio) {
			mRuntimeData = GetRuntimeData<BlissedVillageCivillianCommanderRuntimeDataComponent>();
			SubscribeTo("AssignGuardPoint", AssignGuardPoint);
			SubscribeTo("EndTurn", EndTurnFunction);
		}
		#endregion

		#region Methods
		/// <summary>
		/// A loaded game that already had the guard point assigned gets it reapplied here, without
		/// the alive check AssignGuardPoint makes.
		/// </summary>
		public override void InitLoadedOrNewGame() {
			base.InitLoadedOrNewGame();

			if(mRuntimeData.AlreadyAssignedGuardPoint) {
				SetGuardPoint();
			}
		}

		public override void OnAgentAdded(IAIAgent aiAgent) {
			base.OnAgentAdded(aiAgent);

			// Overwrites any previous agent, because this commander expects a single member.
			mNarcissa = aiAgent;
			TrackedEntities.Track(mNarcissa);
		}

		/// <summary>
		/// Handles the "EndTurn" message by spending every remaining action of every player agent,
		/// which ends the players' turn.
		/// </summary>
		private void EndTurnFunction() {
			// ToList takes a snapshot first, so consuming actions cannot alter the sequence being
			// enumerated.
			foreach(var player in GameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().ToList()) {
				GameworldInstance.ActionSystem.ConsumeAllActions(player);
			}
		}

		/// <summary>
		/// Runs at most once per game; the flag is set before SetGuardPoint, so a missing guard
		/// point still counts as assigned.
		/// </summary>
		private void AssignGuardPoint() {
			if(!mRuntimeData.AlreadyAssignedGuardPoint && mNarcissa != null && TrackedEntities[mNarcissa].IsAlive) {
				mRuntimeData.AlreadyAssignedGuardPoint = true;
				SetGuardPoint();
			}
		}

		private void SetGuardPoint() {
			if(mNarcissa == null) {
				return;
			}
			// Searches all areas of interest for the nearest DefendAttacker guard point within 99
			// units of the agent.
			GuardPointWrapper newGuardPoint = this.GetFromAllAoIClosestGuardPointWithTag(mNarcissa.GridPosition, Tags.GuardPoint.DefendAttacker, 99f, true);
			if(newGuardPoint != null) {
				newGuardPoint.AssociatedAIAgent = mNarcissa;
			}
		}
		#endregion
	}
}
