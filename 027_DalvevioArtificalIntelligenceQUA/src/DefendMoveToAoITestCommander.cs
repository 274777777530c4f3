using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders {
	/// <summary>
	/// Commander for the DefendMoveToAoI test map. This commander lets all Squads "Defend" AoIs and changes their role to "Defender".
	/// </summary>
	public class DefendMoveToAoITestCommander : BaseCommander {
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <seealso cref="DefendMoveToAoITestCommander" /> class.
		/// </summary>
		/// <param name="aiTeam">The <see cref="IAITeam"/> instance that this <see cref="BaseCommander"/> uses.</param>
		/// <param name="gameworldInstance">The <see cref="IGameworldInstance"/> instance this <see cref="BaseCommander"/> uses.</param>
		/// <param name="randomNumberGenerator">The <see cref="IRandomNumberGenerator"/> instance this <see cref="BaseCommander"/> uses.</param>
		public DefendMoveToAoITestCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance,
			IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator, .5F) { }
		#endregion

		#region Methods
		/// <summary>
		/// Base OnFirstUpdate is not called here. Every member becomes a Defender and every squad,
		/// including empty ones, defends the first area of interest.
		/// </summary>
		protected override void OnFirstUpdate() {
			foreach(var squad in AITeam.GetSquads(false)) {
				foreach(var member in squad) {
					member.SetRole(AIAgentRoles.Defender);
				}

				// First throws if the map defines no areas of interest.
				squad.Defend(AreasOfInterest.First(), null);
			}
		}
		#endregion
	}
}
