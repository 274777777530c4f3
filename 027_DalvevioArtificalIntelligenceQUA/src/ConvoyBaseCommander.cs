using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders {
	/// <summary>
	/// Commander for the "ConvoyThoughts" browser game. This commander lets all enemies engage with a snapshot of the last known enemy position and most
	/// important it despawns all enemy characters on the player's turn so that the enemies spawned by the script appear to be "new" to the "AI".
	/// </summary>
	public class ConvoyBaseCommander : BaseCommander {
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <seealso cref="ConvoyBaseCommander" /> class.
		/// </summary>
		/// <param name="aiTeam">The <see cref="IAITeam"/> instance that this <see cref="BaseCommander"/> uses.</param>
		/// <param name="gameworldInstance">The <see cref="IGameworldInstance"/> instance this <see cref="BaseCommander"/> uses.</param>
		/// <param name="randomNumberGenerator">The <see cref="IRandomNumberGenerator"/> instance this <see cref="BaseCommander"/> uses.</param>
		public ConvoyBaseCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
							  : base(aiTeam, gameworldInstance, randomNumberGenerator, .5F) {
			SubscribeTo("SomeDead", SomeDead);
			SubscribeTo("DespawnEntities", OnDespawnEntities);
		}
		#endregion

		private void SomeDead() {
			// Picks the first member of the first squad with members; it is null when no squad has
			// any members.
			IAIAgent enemyAgent = AITeam.GetSquadsWithMembers(false)
				.SelectMany(e => e)
				.Select(a => a).FirstOrDefault();
			if(enemyAgent != null) {
				this.TriggerDialogActivity(enemyAgent.Entity, "[level]/MercGenerics/Awareness/DetectEnemy");
			}

			// Alarms the team even when no agent was found, in which case null is passed.
			SetTeamToAlarmedState(enemyAgent);
		}

		/// <summary>
		/// Despawns every squad member, but only while the team is not alarmed, so enemies spawned
		/// later by the script start with fresh AI state.
		/// </summary>
		private void OnDespawnEntities() {
			if(!mAlarm) {
				var entities = AITeam.GetSquadsWithMembers(false)
				.SelectMany(e => e)
				.Select(a => a.Entity).ToArray();
				// The environment entity performs the despawn, because every squad member is being
				// removed.
				this.DespawnEntityActivity(GameworldInstance.EnvironmentEntity, entities);
			}
		}
	}
}
