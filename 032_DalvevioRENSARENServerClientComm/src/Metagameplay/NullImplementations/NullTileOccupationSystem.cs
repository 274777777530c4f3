/*
 * Implements ITileOccupationSystem with no members of its own.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullTileOccupationSystem : ITileOccupationSystem {

	}

}
