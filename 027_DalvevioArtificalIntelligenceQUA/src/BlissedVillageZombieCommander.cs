using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders {
	/// <summary>
	/// Commander for the BlissedVillage browser game level. This base commander class tells the zombies to got to the last known positions of enemies
	/// and stays in alarm when the enemies leave the last known position.
	/// </summary>
	public class BlissedVillageZombieCommander : BaseCommander {
		#region Fields
		private readonly TurnEventFunction mReevaluateAreas;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <seealso cref="BlissedVillageZombieCommander" /> class.
		/// </summary>
		/// <param name="aiTeam">The <see cref="IAITeam"/> instance that this <see cref="BaseCommander"/> uses.</param>
		/// <param name="gameworldInstance">The <see cref="IGameworldInstance"/> instance this <see cref="BaseCommander"/> uses.</param>
		/// <param name="randomNumberGenerator">The <see cref="IRandomNumberGenerator"/> instance this <see cref="BaseCommander"/> uses.</param>
		public BlissedVillageZombieCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance,
			IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator, 0.5F) {
			// The area reevaluation is registered as a turn event and runs every turn from here
			// on.
			mReevaluateAreas = RegisterTurnEventFunction("ReevaluateAreas", ReevaluateAreas);

			mMinimumAttackerCount = 4;

			AddTurnEvent(1, mReevaluateAreas);
		}

		/// <summary>
		/// While alarmed, both default areas follow the nearest area of interest to the last known
		/// enemy snapshot.
		/// </summary>
		private void ReevaluateAreas() {
			if(mAlarm) {
				DefaultAttackArea = GetLastKnownEnemySnapshotArea();
				DefaultDefendArea = GetLastKnownEnemySnapshotArea();
			}

			// Reschedules itself one turn ahead, so the check repeats every turn for the whole
			// level.
			AddTurnEvent(1, mReevaluateAreas);
		}

		protected override void OnFirstUpdate() {
			base.OnFirstUpdate();

			DefaultAttackArea = GetLastKnownEnemySnapshotArea();
			DefaultDefendArea = GetLastKnownEnemySnapshotArea();
		}
		#endregion
		#region Methods
		/// <summary>
		/// Uses only the first known snapshot; with no snapshots it falls back to the current
		/// default attack area, so both areas are left unchanged.
		/// </summary>
		private AreaOfInterestWrapper GetLastKnownEnemySnapshotArea() {
			if(AITeam.AITeamMemory.KnownEnemySnapshots.Count > 0) {
				return GetClosestAreaOfInterestForLastKnownPosition(AITeam.AITeamMemory.KnownEnemySnapshots.FirstOrDefault());
			}
			return DefaultAttackArea;
		}
		#endregion
	}
}
