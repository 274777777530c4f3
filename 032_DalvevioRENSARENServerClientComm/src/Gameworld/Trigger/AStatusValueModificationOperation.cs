/*
 * Abstract base that holds an Id, a Name, a Description and a CanChangeThreshold flag; only
 * subclasses can set them.
 */
using FullSerializer;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public abstract class AStatusValueModificationOperation
	{
		public int Id { get; protected set; }

		public string Name { get; protected set; }

		public string Description { get; protected set; }

		public bool CanChangeThreshold { get; protected set;}
	}
}
