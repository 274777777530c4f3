/*
 * Makes noise have no effect: turn phase hooks, movement events and emitted noises are ignored,
 * and no entity hears anything.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	/// <summary>
	/// A null implementation, which does nothing.
	/// </summary>
	public class NullNoiseSystem : INoiseSystem {

		public void PrepareStartTurn(StartTurnEvent @event) { }

		public void StartTurn(StartTurnEvent @event) { }

		public void ContinueTurn(ContinueTurnEvent @event) { }

		public void EndTurn(EndTurnEvent @event) { }

		public void On(MovingEvent eventData) { }

		/// <summary>
		/// Drops the noise regardless of its type, id or radius.
		/// </summary>
		public void OnNoise(Entity sourceEntity, IntVector2D noisePosition, NoiseType noiseType, int noiseId, int noiseRadius) { }

		/// <summary>
		/// False for every listener, position, noise type and radius.
		/// </summary>
		public bool DoesEntityHear(Entity hearingEntity, IntVector2D noisePosition, NoiseType noiseType, int noiseRadius) {
			return false;
		}

	}

}
