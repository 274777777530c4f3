/*
 * Ignores both movement events and turn phase changes, so this class raises no overwatch reaction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Overwatch;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullOverwatchSystem : IOverwatchSystem {

		public void On(MovingEvent eventData) { }

		public void On(TurnPhaseChangedEvent eventData) { }

	}

}
