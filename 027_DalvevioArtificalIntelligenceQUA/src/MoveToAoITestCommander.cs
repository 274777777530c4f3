/*
 * Minimal test commander that orders every squad to attack the first area of interest once, on the
 * first update, and reacts to nothing else.
 */
using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class MoveToAoITestCommander : AnAITeamCommander
	{
		#region Instance Variables

		#endregion Instance Variables

		#region Constructors

		public MoveToAoITestCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
		}

		#endregion Constructors

		#region Instance Methods

		/// <summary>
		/// These handlers are empty, so a change of command or agents being added, dying or being
		/// removed has no effect on orders already given.
		/// </summary>
		public override void OnCommandAssumed() { }

		public override void OnAgentAdded(IAIAgent aiAgent) { }

		public override void OnAgentDied(IAIAgent deadAgent) { }

		public override void OnAgentRemoved(IAIAgent aiAgent) { }

		protected override void OnFirstUpdate()
		{
			// The Any check keeps First from throwing when no area of interest is defined; in that
			// case no squad gets an order and only the error is logged.
			if (this.AreasOfInterest.Any())
			{
				foreach (var squad in this.AITeam.GetSquads())
				{
					squad.Attack(this.AreasOfInterest.First(), 0.5f);
				}
			}
			else
			{
				Logger.Debug.Error($"{nameof(MoveToAoITestCommander)}.{nameof(this.OnFirstUpdate)}(): No AoI! I can't work like this!");
				Logger.Debug.Error($"{nameof(MoveToAoITestCommander)}.{nameof(this.OnFirstUpdate)}(): No AoI! I can't work like this!");
				Logger.Debug.Error($"{nameof(MoveToAoITestCommander)}.{nameof(this.OnFirstUpdate)}(): No AoI! I can't work like this!");
				Logger.Debug.Error($"{nameof(MoveToAoITestCommander)}.{nameof(this.OnFirstUpdate)}(): No AoI! I can't work like this!");
				Logger.Debug.Error($"{nameof(MoveToAoITestCommander)}.{nameof(this.OnFirstUpdate)}(): No AoI! I can't work like this!");
			}
		}

		/// <summary>
		/// Empty, so no new orders are given after the first update.
		/// </summary>
		protected override void OnUpdate(Int32 currentRound)
		{
		}

		#endregion Instance Methods
	}
}
