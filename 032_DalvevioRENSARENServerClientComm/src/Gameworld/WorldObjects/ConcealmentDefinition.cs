/*
 * An identifiable definition that carries only an int id, which the explicit IIdentifiable.Id
 * exposes cast to ulong.
 */
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.WorldObjects
{
    [IgnoreForCoverage]
	public class ConcealmentDefinition : IIdentifiable
	{
		public int Id { get; set; }
		ulong IIdentifiable.Id { get { return (ulong)Id; } }

	}
}
